/// <summary>
/// Creates a single T with new on the first read of Instance and returns that same object after
/// that.
/// </summary>
public abstract class Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
