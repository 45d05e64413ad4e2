/*
 * Keeps named pools of instances of one prefab, each under its own holder object, and hands them
 * out by reusing any inactive member before instantiating another. InstantiatePool must run for a
 * name before GetObjectFromPool uses it, and calling it again replaces that name's list, prefab
 * and holder. Get and return call OnSpawn and OnUnSpawn on the object's IReusable component, and
 * returning only deactivates, so the object stays in its pool's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池，放在GameScene中
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, Transform> holders = new Dictionary<string, Transform>();

    /// <summary>
    /// 在名为holderName的物体下生成count个未激活的对象
    /// </summary>
    public void InstantiatePool(string poolName, GameObject prefab, int count, string holderName)
    {
        pools[poolName] = new List<GameObject>();
        prefabs[poolName] = prefab;
        holders[poolName] = new GameObject(holderName).transform;
        for (int i = 0; i < count; i++)
        {
            NewObject(poolName);
        }
    }

    /// <summary>
    /// 取出一个未激活的对象，没有就新建
    /// </summary>
    public GameObject GetObjectFromPool(string poolName, Vector3 position)
    {
        GameObject obj = pools[poolName].Find(o => !o.activeSelf) ?? NewObject(poolName);
        obj.transform.position = position;
        obj.SetActive(true);
        obj.GetComponent<IReusable>().OnSpawn();
        return obj;
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnObjectToPool(string poolName, GameObject obj)
    {
        obj.GetComponent<IReusable>().OnUnSpawn();
        obj.SetActive(false);
    }

    private GameObject NewObject(string poolName)
    {
        GameObject obj = Instantiate(prefabs[poolName], holders[poolName]);
        obj.SetActive(false);
        pools[poolName].Add(obj);
        return obj;
    }
}
