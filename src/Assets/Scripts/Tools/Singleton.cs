/*
 * Gives a MonoBehaviour type T a static Instance that finds the scene's T on first access and
 * caches it. Awake refreshes that cache when the component loads.
 */
using UnityEngine;

namespace Assets.Scripts.Tools
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }

                return _instance;
            }
        }

        protected void Awake()
        {
            _instance = FindObjectOfType<T>();
        }
    }
}
