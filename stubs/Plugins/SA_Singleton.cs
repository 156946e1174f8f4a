// Stand-in for the Android plug-in suite's singleton base: one shared T made on first use.
public abstract class SA_Singleton<T> where T : new()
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
