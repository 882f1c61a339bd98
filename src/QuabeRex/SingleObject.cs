using UnityEngine;

namespace QuabeRex
{
    /// <summary>
    /// Finds the one component of a type in the scene, and keeps it until it is destroyed.
    /// </summary>
    public static class SingleObject
    {
        static class Cache<T> where T : Component
        {
            public static T instance;
        }

        public static T Get<T>() where T : Component
        {
            if (Cache<T>.instance == null)
            {
                Cache<T>.instance = Object.FindObjectOfType<T>();
            }
            return Cache<T>.instance;
        }
    }
}
