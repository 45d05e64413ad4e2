/*
 * Loads four prefabs from Resources/Prefabs and creates an ObjectPool pool for each, with 5, 5, 10
 * and 10 starting instances. GameManager.Start calls Init before any spawn.
 */
using UnityEngine;

/// <summary>
/// 物体池管理器
/// </summary>
public class PoolManager : SingletonBase<PoolManager>
{
    public GameObject bulletObj;
    public GameObject explosionObj;
    public GameObject enemyObj;
    public GameObject upEnemyObj;

    /// <summary>
    /// 初始化，会在GameManager中调用
    /// </summary>
    public void Init()
    {
        bulletObj= Resources.Load<GameObject>("Prefabs/Bullet");
        explosionObj = Resources.Load<GameObject>("Prefabs/Explosion");
        enemyObj = Resources.Load<GameObject>("Prefabs/Enemy");
        upEnemyObj = Resources.Load<GameObject>("Prefabs/Enemy_UP");

        // Pool keys must match the strings later passed to GetObjectFromPool and
        // ReturnObjectToPool.
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Bullet", bulletObj, 5, "Bullet");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Explosion", explosionObj, 5, "Explosion");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Enemy", enemyObj, 10, "Enemy");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("Enemy_UP", upEnemyObj, 10, "Enemy_UP");
    }

    private void Update()
    {
    }
}
