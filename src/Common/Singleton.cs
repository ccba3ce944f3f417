namespace CommonUtility.DesignPattern
{
    /// <summary>
    /// Gives T one shared instance, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _SingleInstance;
        public static T SingleInstance
        {
            get
            {
                if (_SingleInstance == null)
                {
                    _SingleInstance = new T();
                }
                return _SingleInstance;
            }
        }
    }
}
