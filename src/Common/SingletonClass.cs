namespace Common
{
    /// <summary>
    /// Holds one instance of T for the process, created on first access.
    /// </summary>
    public class SingletonClass<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
