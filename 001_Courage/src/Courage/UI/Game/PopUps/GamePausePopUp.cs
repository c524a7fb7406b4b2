/*
 * Pause popup that forwards its three toggle buttons and three plain buttons to events that carry
 * this popup as the sender. Toggle changes arrive through PausePopUp2StateButton's
 * OnStateChanged_Event and are re-raised with the new state. Exit, restart and resume clicks are
 * raised directly from the listeners added in Awake. The write-only IsSoundOn, IsMusicOn and
 * IsTutorialOn properties let the owner set the toggle states, and OnReleaseResources undoes every
 * subscription made in Awake.
 */
using System;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.PopUps {
    public class GamePausePopUp : UIAnimatedPopUpController {
        public event Action<GamePausePopUp, bool> OnSoundBtnStateChanged_Event;
        public event Action<GamePausePopUp, bool> OnMusicBtnStateChanged_Event;
        public event Action<GamePausePopUp, bool> OnTutorialBtnStateChanged_Event;
        public event Action<GamePausePopUp> OnExitBtnClicked_Event;
        public event Action<GamePausePopUp> OnRestartBtnClicked_Event;
        public event Action<GamePausePopUp> OnResumeBtnClicked_Event;

        /// <summary>
        /// Assigning this goes through PausePopUp2StateButton.IsOn, whose setter raises its state
        /// event, so OnSoundBtnStateChanged_Event fires here as well; the same holds for the music
        /// and tutorial properties.
        /// </summary>
        public bool IsSoundOn {
            set {
                _soundBtn.IsOn = value;
            }
        }
        
        public bool IsMusicOn {
            set {
                _musicBtn.IsOn = value;
            }
        }
        
        public bool IsTutorialOn {
            set {
                _tutorialBtn.IsOn = value;
            }
        }

        [SerializeField]
        private PausePopUp2StateButton _soundBtn;

        [SerializeField]
        private PausePopUp2StateButton _musicBtn;

        [SerializeField]
        private PausePopUp2StateButton _tutorialBtn;

        [SerializeField]
        private Button _exitBtn;
        [SerializeField]
        private Button _restartBtn;
        [SerializeField]
        private Button _resumeBtn;

        protected override void Awake() {
            base.Awake();
            // The toggles use named handlers so they can be removed one by one with -= in
            // OnReleaseResources. The plain buttons use lambdas and are cleared with
            // RemoveAllListeners instead.
            _soundBtn.OnStateChanged_Event += OnSoundBtnStateChanged_Handler;
            _musicBtn.OnStateChanged_Event += OnMusicBtnStateChanged_Handler;
            _tutorialBtn.OnStateChanged_Event += OnTutorialBtnStateChanged_Handler;
            _exitBtn.onClick.AddListener(() => { OnExitBtnClicked_Event.SafeInvoke(this); });
            _restartBtn.onClick.AddListener(() => { OnRestartBtnClicked_Event.SafeInvoke(this); });
            _resumeBtn.onClick.AddListener(() => { OnResumeBtnClicked_Event.SafeInvoke(this); });
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            _soundBtn.OnStateChanged_Event -= OnSoundBtnStateChanged_Handler;
            _musicBtn.OnStateChanged_Event -= OnMusicBtnStateChanged_Handler;
            _tutorialBtn.OnStateChanged_Event -= OnTutorialBtnStateChanged_Handler;
            _exitBtn.onClick.RemoveAllListeners();
            _restartBtn.onClick.RemoveAllListeners();
            _resumeBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Adds the popup as the sender so a listener can tell which popup the toggle belongs to.
        /// </summary>
        private void OnSoundBtnStateChanged_Handler(bool isOn) {
            OnSoundBtnStateChanged_Event.SafeInvoke(this, isOn);
        }
        private void OnMusicBtnStateChanged_Handler(bool isOn) {
            OnMusicBtnStateChanged_Event.SafeInvoke(this, isOn);
        }
        private void OnTutorialBtnStateChanged_Handler(bool isOn) {
            OnTutorialBtnStateChanged_Event.SafeInvoke(this, isOn);
        }
    }
}
