/// <summary>
/// Lazily creates one T on the first Inst read and returns that same instance afterward.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Inst
    {
        get
        {
            if (null == instance)
                instance = new T();
            return instance;
        }
    }
}
