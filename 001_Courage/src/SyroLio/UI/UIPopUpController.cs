using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI
{
    /// <summary>
    /// Close acts only after OnStart and only once. Closing goes Close → DelayedClose →
    /// PerformClosing.
    /// </summary>
    public abstract class UIPopUpController : MonoScheduledBehaviour
    {
        // Рутовый холст pop-up, для получения sortingOrder
        private Canvas _popUpCanvas;

        private bool _isStarted;

        private bool _isClosed;

        protected UIPopUpGlass PopUpGlass;

		internal int SortingOrder
        {
            // Reads and writes the first Canvas found on this object or its children.
            get { return this.PopUpCanvas.sortingOrder; }
            set { this.PopUpCanvas.sortingOrder = value; }
        }

        public Canvas PopUpCanvas
        {
            get
            {
                // Cached on first use. Unity's null check looks it up again if the canvas was
                // destroyed.
                if (_popUpCanvas == null)
                    _popUpCanvas = GetComponentInChildren<Canvas>();

                return _popUpCanvas;
            }
        }
        protected virtual void OnEnable()
        {
            // A PopUpCamera must exist whenever the pop-up is enabled, or this throws
            // NullReferenceException.
            PopUpCanvas.worldCamera = FindObjectOfType<PopUpCamera>().GetComponent<Camera>();
        }

        /// <summary>
		/// Called by system.
		/// </summary>
		public virtual void OnStart(object[] args)
        {
            _isStarted = true;

            AddGlass();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
        }

        /// <summary>
        /// Закрывает pop-up, если он уже не закрыт и был загружен
        /// </summary>
        public virtual void Close()
        {
            // Calls before OnStart and repeated calls are ignored.
            if (!_isClosed && _isStarted)
            {
                _isClosed = true;
                DelayedClose();
            }
        }

        /// <summary>
        /// Закрывает pop-up c задержкой
        /// </summary>
        protected virtual void DelayedClose()
        {
            // The base class closes at once. Subclasses override this to wait for animations.
            PerformClosing();
        }

        /// <summary>
        /// Закрывает pop-up
        /// </summary>
        protected virtual void PerformClosing()
        {
            UIManager.ClosePopUp(this);
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <returns>The result.</returns>
        public virtual object Result { get { return string.Empty; } }

        /// <summary>
        /// Создание подложки для UIPopUp
        /// </summary>
        protected virtual void AddGlass()
        {
            // The glass sits under the pop-up canvas as its first child. It draws behind the
            // content and catches clicks outside it.
            PopUpGlass = PrefabFactory.CreateInstance<UIPopUpGlass>();
            PopUpGlass.transform.SetParent(PopUpCanvas.transform, false);
            PopUpGlass.transform.SetAsFirstSibling();
        }
    }
}
