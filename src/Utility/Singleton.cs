/*
 * Creates one shared T per type argument the first time Instance is read, using T's parameterless
 * constructor, and returns that same object on every later read.
 */
namespace Utility
{
    /// <summary>Plain (non-MonoBehaviour) singleton, made on first use.</summary>
    public class Singleton<T> where T : class, new()
    {
        private static T m_Instance;

        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new T();
                return m_Instance;
            }
        }
    }
}
