using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// Base of every framework behaviour. OnReleaseResources runs once: on ReleaseResources or, at
    /// the latest, when the object is destroyed.
    /// </summary>
    public abstract class MGMonoBehaviour : MonoBehaviour
    {
        private static GameObject _mgGameObject;

        private bool _resourcesReleased;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnReleaseResources()
        {
        }

        protected void ReleaseResources()
        {
            if (_resourcesReleased)
                return;
            _resourcesReleased = true;
            OnReleaseResources();
        }

        private void OnDestroy()
        {
            ReleaseResources();
        }

        /// <summary>
        /// The persistent root that singletons are parented under; made again if it was destroyed.
        /// </summary>
        protected static GameObject GetMGGameObject()
        {
            if (_mgGameObject == null)
            {
                _mgGameObject = new GameObject("MG");
                DontDestroyOnLoad(_mgGameObject);
            }
            return _mgGameObject;
        }
    }
}
