/*
 * Defines a marker attribute and a component base that routes Awake, Start and Update to the
 * overridable OnAwake, OnStart and OnUpdate hooks and ties enabling to the GameObject's active
 * state. IsReleased starts true, turns false whenever enabled is set, and Release turns it true
 * again.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI
{
    public class ActivationWithModelAttribute : System.Attribute
    {
        public ActivationWithModelAttribute()
        {
        }
    }

    public abstract class MGComponent : MGMonoBehaviour
    {
        private bool _isReleased = true;
        public bool IsReleased
        {
            get{ return _isReleased; }
            private set{ _isReleased = value; }
        }

        /// <summary>
        /// Hides the inherited enabled only through MGComponent-typed references. The getter
        /// reports whether the GameObject is active in the hierarchy, so a disabled component on an
        /// active object still reads true.
        /// </summary>
        public new bool enabled
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
            set
            {
                base.enabled = value;
                gameObject.SetActive(value);
                IsReleased = false;
            }
        }

        /// <summary>
        /// IsReleased is set after enabled because the enabled setter clears it.
        /// </summary>
        public void Release()
        {
            enabled = false;
            IsReleased = true;
        }

        /// <summary>
        /// Sealed so subclasses hook in through OnAwake and OnStart instead.
        /// </summary>
        protected sealed override void Awake()
        {
            OnAwake();
        }

        protected sealed override void Start()
        {
            OnStart();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}
		
		protected virtual void OnUpdate()
		{
		}

        private void Update()
        {
            OnUpdate();
        }
    }
}
