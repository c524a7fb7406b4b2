/*
 * Holds two listener lists for one pointer event, one taking PointerEventData and one taking
 * nothing, each raised by its own Invoke overload. Both delegates start as empty lambdas, and
 * RemoveAllListeners resets them to new ones, so they are never null and Invoke needs no null
 * check.
 */
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace SyroLio.UI
{
    public class PointerEvent
    {
        private Action<PointerEventData> _pointerEvent;
        private Action _pointerEventDataLess;

        public PointerEvent()
        {
            ResetEvent();
        }

		/// <summary>
		/// Walks a snapshot of the invocation list, so listeners added or removed during the call
		/// only affect later calls; a listener that throws stops the rest.
		/// </summary>
		public void Invoke(PointerEventData eventData)
		{
			Action<PointerEventData> listener;
			foreach(var del in _pointerEvent.GetInvocationList()) {
				listener = (Action<PointerEventData>)del;
				listener(eventData);
			}
		}

		public void Invoke()
		{
			Action listener;
			foreach(var del in _pointerEventDataLess.GetInvocationList()) {
				listener = (Action)del;
				listener();
			}
		}

        public void AddListener(Action<PointerEventData> action)
        {
            _pointerEvent += action;
        }

        public void AddListener(Action action)
        {
            _pointerEventDataLess += action;
        }

        /// <summary>
        /// An action that isn't registered leaves the list unchanged, and with duplicates each call
        /// removes one registration, the last one added.
        /// </summary>
        public void RemoveListener(Action<PointerEventData> action)
        {
            var del = (Action<PointerEventData>) _pointerEvent.GetInvocationList().FirstOrDefault(a => a == action);
            if (del != null)
            {
                _pointerEvent -= del;
            }
        }

        public void RemoveListener(Action action)
        {
            var del = (Action) _pointerEventDataLess.GetInvocationList().FirstOrDefault(a => a == action);
            if (del != null)
            {
                _pointerEventDataLess -= del;
            }
        }

        public void RemoveAllListeners()
        {
            ResetEvent();
        }

        private void ResetEvent()
        {
            _pointerEvent = data => { };
            _pointerEventDataLess = () => { };
        }
    }
}
