/*
 * Button that also publishes pointer click, up, down, enter and exit through PointerEvent objects,
 * each raised in its data and data-less form after the base Button handling and only while
 * interactable. A press records its time and event data, and Update raises LongPress once the
 * press has lasted half a second. A click that follows a long press is swallowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SyroLio.UI
{
    public class ExtendedButton : Button
    {
        public PointerEvent PointerClick = new PointerEvent();
        public PointerEvent PointerUp = new PointerEvent();
        public PointerEvent PointerDown = new PointerEvent();
        public PointerEvent PointerEnter = new PointerEvent();
        public PointerEvent PointerExit = new PointerEvent();
        public PointerEvent LongPress = new PointerEvent();

        /// <summary>
        /// Measured against Time.time, so it follows the time scale, and a time scale of 0 stops
        /// long presses.
        /// </summary>
        private const float kDurationThreshold = 0.5f;

        private float PressDuration
        {
            get { return Time.time - _timePressStarted; }
        }

        private Text _label;

        /// <summary>
        /// Picks the first Text in the children, inactive ones included; with none, indexing the
        /// empty array throws.
        /// </summary>
        public Text Label
        {
            get
            {
                if (null == _label)
                {
                    _label = GetComponentsInChildren<Text>(true)[0];
                }

                return _label;
            }
        }

        private bool _isPointerDown = false;
        private bool _longPressTriggered = false;
        private PointerEventData _pressEventData;
        private float _timePressStarted;

        /// <summary>
        /// Fires at most once per press, because _longPressTriggered stays set until the next
        /// pointer down. LongPress gets the data stored at press time and is not gated on
        /// interactability.
        /// </summary>
        private void Update()
        {
            if (_isPointerDown && !_longPressTriggered)
            {
                if (PressDuration >= kDurationThreshold)
                {
                    _longPressTriggered = true;
                    LongPress.Invoke(_pressEventData);
                }
            }
        }

        /// <summary>
        /// Returning before the base call means that after a long press neither the button's
        /// onClick nor PointerClick runs.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (_longPressTriggered)
            {
                return;
            }

            base.OnPointerClick(eventData);

            if (!IsInteractable())
            {
                return;
            }

            PointerClick.Invoke(eventData);
            PointerClick.Invoke();
        }

        /// <summary>
        /// Leaving the button cancels a pending long press, but only while interactable, since the
        /// early return skips clearing the flag.
        /// </summary>
        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);

            if (!IsInteractable())
            {
                return;
            }

            PointerExit.Invoke(eventData);
            PointerExit.Invoke();

            _isPointerDown = false;
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);

            if (!IsInteractable())
            {
                return;
            }

            PointerEnter.Invoke(eventData);
            PointerEnter.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);

            if (!IsInteractable())
            {
                return;
            }

            PointerUp.Invoke(eventData);
            PointerUp.Invoke();

            _isPointerDown = false;
        }


        /// <summary>
        /// The stored event data is what LongPress later receives, and resetting
        /// _longPressTriggered rearms the long press.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);

            if (!IsInteractable())
            {
                return;
            }

            PointerDown.Invoke(eventData);
            PointerDown.Invoke();

            _timePressStarted = Time.time;
            _isPointerDown = true;
            _longPressTriggered = false;
            _pressEventData = eventData;
        }
    }
}
