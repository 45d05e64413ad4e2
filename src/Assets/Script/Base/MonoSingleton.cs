/*
 * GetInstance is null until an Awake runs; each later Awake of a T replaces the instance.
 */
using UnityEngine;

/// <summary>
/// 场景中物体的单例基类，Awake时注册
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T GetInstance()
    {
        return instance;
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
