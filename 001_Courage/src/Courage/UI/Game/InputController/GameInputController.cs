/*
 * Turns TouchScript meta-gesture touch events into a per-frame finger state for game code. The
 * three touch handlers only record whether a finger is down and where it last was on screen.
 * OnUpdate then raises OnFingerDown every frame with that flag and the position converted to world
 * space through the camera given to Init. Init must run before the first update, because the
 * conversion reads _mainCamera.
 */
using System;
using SyroLio.UI;
using TouchScript.Gestures;
using UnityEngine;

namespace Courage.UI.Game.InputController {
    public class GameInputController : MGComponent {
        /// <summary>
        /// Raised on every update whether or not a finger is down. The bool is the down flag and
        /// the vector is the last touch position in world space.
        /// </summary>
        public event Action<bool, Vector3> OnFingerDown;

        [SerializeField]
        private MetaGesture ScreenFingerDownGesture;

        private Camera _mainCamera;

        private bool _isFingerDown;

        /// <summary>
        /// Kept after the touch ends, so while no finger is down listeners still receive the last
        /// touched point.
        /// </summary>
        private Vector3 _fingerDownLastScreenPos;
        private Vector3 FingerDownLastWorldPos => _mainCamera.ScreenToWorldPoint(_fingerDownLastScreenPos);

        public void Init(Camera mainCamera) {
            _mainCamera = mainCamera;
            // Enabling the component runs OnEnable, which hooks up the gesture handlers.
            enabled = true;
        }

        protected override void OnEnable() {
            base.OnEnable();
            ScreenFingerDownGesture.TouchBegan += OnScreenFingerDownGesture_TouchBegan;
            ScreenFingerDownGesture.TouchMoved += OnScreenFingerDownGesture_TouchMoved;
            ScreenFingerDownGesture.TouchEnded += OnScreenFingerDownGesture_TouchEnded;
        }

        protected override void OnDisable() {
            base.OnDisable();
            // Unsubscribing here pairs with OnEnable, so repeated enable and disable cycles do not
            // stack handlers.
            ScreenFingerDownGesture.TouchBegan -= OnScreenFingerDownGesture_TouchBegan;
            ScreenFingerDownGesture.TouchMoved -= OnScreenFingerDownGesture_TouchMoved;
            ScreenFingerDownGesture.TouchEnded -= OnScreenFingerDownGesture_TouchEnded;
        }

        protected override void OnUpdate() {
            base.OnUpdate();
            OnFingerDown.SafeInvoke(_isFingerDown, FingerDownLastWorldPos);
            ResetFlags();
        }

        private void ResetFlags() {
        }

        private void OnScreenFingerDownGesture_TouchBegan(object sender, MetaGestureEventArgs e) {
            _fingerDownLastScreenPos = ScreenFingerDownGesture.ScreenPosition;
            _isFingerDown = true;
        }
        private void OnScreenFingerDownGesture_TouchMoved(object sender, MetaGestureEventArgs e) {
            _fingerDownLastScreenPos = ScreenFingerDownGesture.ScreenPosition;
            _isFingerDown = true;
        }
        private void OnScreenFingerDownGesture_TouchEnded(object sender, MetaGestureEventArgs e) {
            _isFingerDown = false;
        }
    }
}
