using UnityEngine;

namespace KWCore.Utils
{
    /// <summary>
    /// The one instance of T: the one that woke, else the first found in the scene.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (!s_instance)
                {
                    s_instance = FindObjectOfType<T>();
                }
                return s_instance;
            }
        }

        private void Awake()
        {
            s_instance = (T)this;
            Init();
        }

        protected virtual void Init()
        {
        }
    }
}
