/// <summary>
/// 单例基类，第一次获取时创建
/// </summary>
public class SingletonBase<T> where T : new()
{
    private static T instance;

    public static T GetInstance()
    {
        // Lazily created on first call; each closed type T has its own instance.
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}
