/*
 * Per-type singleton for Unity components. The first read of Instance finds a T already in the
 * scene or creates a GameObject that carries one. If T bears CustomInitializedMonoAttribute,
 * Instance stays null until Initialize is called. Releasing resources clears the cached instance
 * so that a later read resolves it again.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SyroLio.Core
{
    /// <summary>
    /// Marker attribute; it is looked up with inheritance enabled, so subclasses of a marked type
    /// are also excluded from automatic initialization.
    /// </summary>
    class CustomInitializedMonoAttribute : Attribute
    {
    }

    public abstract class MonoSingleton<T> : MonoSingleton where T : MonoSingleton<T>
    {

        private static T _instance;

        private static bool _instantiated;

        protected MonoSingleton()
        {

        }

        public static T Instance
        {
            get
            {
                // _instantiated is set before Initialize runs, so this lookup runs at most once
                // until OnReleaseResources resets the flag.
                if (!_instantiated &&
                    typeof(T).GetCustomAttributes(typeof(CustomInitializedMonoAttribute), true).Length == 0)
                {

                    _instantiated = true;
                    Initialize();
                }

                return _instance;
            }
        }

        public static void Initialize()
        {
            // An existing scene component takes priority. Otherwise a new object named after T is
            // created and parented under the object that GetMGGameObject returns.
            MonoBehaviour instance = FindObjectOfType(typeof(T)) as MonoBehaviour;
            
            if (instance == null)
            {
                var mgGameObject = GetMGGameObject();
                GameObject singletonObject = new GameObject(typeof(T).ToString());
                
                singletonObject.AddComponent(typeof(T));
                singletonObject.transform.parent = mgGameObject.transform;
                _instance = singletonObject.GetComponent<T>();
            }
            else
            {
                _instance = instance.GetComponent<T>();
            }
        }

        private void Awake()
        {
            base.Awake();
            Init();
        }

        protected sealed override void Start()
        {
            base.Start();
            OnStart();
        }

        protected virtual void Init() { }

        protected virtual void OnStart() { }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _instance = null;
            // Resetting the flag lets the next Instance read call Initialize again.
            _instantiated = false;
        }
    }
}
