/*
 * Lazy singleton for plain classes. Instance builds a T on first read, and Initialize always
 * replaces the stored instance with a fresh T.
 */
namespace SyroLio.Core
{
    public abstract class Singleton<T> where T : new()
    {
        static T _instance;

        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new T();
                return _instance;
            }
        }

        public static T Initialize()
        {
            _instance = new T();
            return _instance;
        }
    }
}
