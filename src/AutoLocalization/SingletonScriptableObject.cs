/*
 * Gives ScriptableObject types one lazily found instance with one-time setup.
 * ScriptableObjectWithInit guards Init with a flag so it runs once per instance, and Entity loads
 * the only T asset from the Resources folders and initializes it on first access.
 */
using UnityEngine;

namespace AutoLocalization
{
    public class ScriptableObjectWithInit : ScriptableObject
    {
        private bool _isInitialized;

        public void InitIfNeeded()
        {
            if (_isInitialized)
            {
                return;
            }

            // Init runs before the flag is set, so if Init throws, the instance stays
            // uninitialized and the next call runs Init again.
            Init();
            _isInitialized = true;
        }

        protected virtual void Init() { }
    }

    public class SingletonScriptableObject<T> : ScriptableObjectWithInit where T : ScriptableObjectWithInit
    {
        private static T _entity;
        public static T Entity
        {
            get
            {
                if (SingletonScriptableObject<T>._entity == null)
                {
                    // An empty path searches every Resources folder, so exactly one asset of type
                    // T must exist across them.
                    var monoScripts = Resources.LoadAll<T>(string.Empty);

                    if (monoScripts.Length == 0)
                    {
                        Debug.LogError(typeof(T).ToString() + " is null!");
                        // Nothing is cached on failure, so each later access searches and logs
                        // again; the duplicate case below behaves the same.
                        return null;
                    }

                    if (monoScripts.Length > 1)
                    {
                        Debug.LogError(typeof(T).ToString() + " is duplicate！");
                        return null;
                    }

                    SingletonScriptableObject<T>._entity = monoScripts[0];
                    SingletonScriptableObject<T>._entity.InitIfNeeded();
                }

                return SingletonScriptableObject<T>._entity;
            }
        }
    }
}
