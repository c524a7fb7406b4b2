/*
 * Update adds scaled frame time to a counter and calls OnScheduledUpdate once the stored delay is
 * reached. A subclass that overrides Update must call base.Update, or the schedule never advances.
 */
using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// OnScheduledUpdate runs once after the delay, or every delay seconds when repeating (scaled
    /// time). A new ScheduleUpdate replaces the pending one.
    /// </summary>
    public abstract class MonoScheduledBehaviour : MGMonoBehaviour
    {
        private bool _isScheduled;
        private bool _isRepeating;
        private float _scheduleDelay;
        private float _scheduleElapsed;

        protected void ScheduleUpdate(float delaySeconds, bool repeat)
        {
            _scheduleDelay = delaySeconds;
            _scheduleElapsed = 0f;
            _isRepeating = repeat;
            _isScheduled = true;
        }

        protected virtual void OnScheduledUpdate()
        {
        }

        protected virtual void Update()
        {
            if (!_isScheduled)
                return;

            _scheduleElapsed += Time.deltaTime;
            if (_scheduleElapsed < _scheduleDelay)
                return;

            // Subtracting instead of zeroing keeps the overshoot: with a delay of 1 and an elapsed
            // time of 1.3, 0.3 carries toward the next call. At most one call runs per frame.
            if (_isRepeating)
                _scheduleElapsed -= _scheduleDelay;
            else
                _isScheduled = false;

            OnScheduledUpdate();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _isScheduled = false;
        }
    }
}
