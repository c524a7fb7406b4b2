// Stand-in for UnityEngine.UI.ScrollRect: dragging moves the content on the enabled axes.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Unity also offers Elastic, which is its default, and Clamped; only Unrestricted exists
        /// here.
        /// </summary>
        public enum MovementType
        {
            Unrestricted
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        [NonSerialized]
        private bool m_Dragging;

        [NonSerialized]
        private Vector2 m_PointerStartCursor;

        [NonSerialized]
        private Vector2 m_ContentStartPosition;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        // Stand-in: the drag moves the content directly; these settings are kept but not simulated.
        public MovementType movementType { get; set; }
        public bool inertia { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }

            m_PointerStartCursor = eventData.position;
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive())
            {
                return;
            }

            // The screen-space pointer delta is added to anchoredPosition as it is. Unity first
            // converts pointer positions into the viewport's local space, so scale and camera
            // change the result there.
            var position = m_ContentStartPosition + (eventData.position - m_PointerStartCursor);
            var current = m_Content.anchoredPosition;
            if (!m_Horizontal)
            {
                position.x = current.x;
            }

            if (!m_Vertical)
            {
                position.y = current.y;
            }

            m_Content.anchoredPosition = position;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }
    }
}
