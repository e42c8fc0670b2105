using UnityEngine;

namespace Common
{
    /// <summary>
    /// Base of a MonoBehaviour that exists once in the scene. Instance is the first one found in
    /// the scene, kept until it is destroyed.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = (T)Object.FindObjectOfType(typeof(T));
                }
                return instance;
            }
        }
    }
}
