/// <summary>
/// Creates a single T with its parameterless constructor the first time Instance is read, and
/// returns that same object on every later read.
/// </summary>
public abstract class Singleton<T> where T : new()
{
    private static T instance;

    protected Singleton()
    {
    }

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
