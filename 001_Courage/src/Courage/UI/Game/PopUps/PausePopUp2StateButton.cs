/*
 * Two-state toggle button: each click flips IsOn, which shows or hides _onGo and raises
 * OnStateChanged_Event with the new state.
 */
using System;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.PopUps {
    public class PausePopUp2StateButton : MGComponent {
        public event Action<bool> OnStateChanged_Event;

        [SerializeField]
        private Button _button;
        [SerializeField]
        private GameObject _onGo;
        private bool _isOn;
        public bool IsOn {
            get => _isOn;
            // Every assignment, even of the current value, updates _onGo and raises the event; the
            // setter never compares against the old state.
            set {
                _isOn = value;
                _onGo.SetActive(_isOn);
                OnStateChanged_Event.SafeInvoke(_isOn);
            }
        }

        protected override void OnAwake() {
            base.OnAwake();
            _button.onClick.AddListener(OnBtnClick_Handler);
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            _button.onClick.RemoveListener(OnBtnClick_Handler);
        }

        private void OnBtnClick_Handler() {
            // Flipping through the property means the setter's event runs as part of this click.
            IsOn = !IsOn;
            OnStateChanged_Event.SafeInvoke(IsOn);
        }
    }
}
