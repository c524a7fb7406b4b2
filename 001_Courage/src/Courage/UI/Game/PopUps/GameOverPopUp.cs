/*
 * End-of-game popup that shows either a loss panel or a win panel with the step count, and reports
 * button presses through three events. Awake wires both panels' exit, restart and share buttons to
 * the same events, so listeners react the same way whichever panel was visible. OnStart reads a
 * ParamsClass from its arguments to choose the panel and fill in the text. OnReleaseResources
 * clears every button listener that Awake added.
 */
using System;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.PopUps {
    public class GameOverPopUp : UIAnimatedPopUpController {
        public event Action<GameOverPopUp> OnExitBtnClicked_Event;
        public event Action<GameOverPopUp> OnRestartBtnClicked_Event;
        public event Action<GameOverPopUp> OnShareBtnClicked_Event;

        /// <summary>
        /// Passed as the first element of OnStart's args; holds the number of steps and whether the
        /// game was won.
        /// </summary>
        public class ParamsClass {
            public readonly int StepsCount;
            public readonly bool IsGameWin;
            
            public ParamsClass(int stepsCount, bool isGameWin) {
                StepsCount = stepsCount;
                IsGameWin = isGameWin;
            }
        }

        public ParamsClass Params { get; private set; }

        [SerializeField]
        private Text _stepsCountTxt;

        [SerializeField]
        private Button _gameOverExitBtn;
        [SerializeField]
        private Button _gameOverRestartBtn;
        [SerializeField]
        private Button _gameOverShareBtn;

        [SerializeField]
        private Button _gameWinExitBtn;
        [SerializeField]
        private Button _gameWinRestartBtn;
        [SerializeField]
        private Button _gameWinShareBtn;
        
        [SerializeField]
        private GameObject _gameOverGo;
        [SerializeField]
        private GameObject _winGameGo;
        
        public override void OnStart(object[] args) {
            base.OnStart(args);
            // With an empty args array, Params keeps its earlier value; if it was never set, the
            // lines below throw on a null Params.
            if (args.Length > 0) {
                Params = (ParamsClass)args[0];
            }
            
            // Exactly one of the two panels is active: a win shows _winGameGo and a loss shows
            // _gameOverGo.
            _gameOverGo.SetActive(!Params.IsGameWin);
            _winGameGo.SetActive(Params.IsGameWin);

            _stepsCountTxt.text = Params.StepsCount.ToString();
        }

        protected override void Awake() {
            base.Awake();
            _gameOverExitBtn.onClick.AddListener(() => { OnExitBtnClicked_Event.SafeInvoke(this); });
            _gameOverRestartBtn.onClick.AddListener(() => { OnRestartBtnClicked_Event.SafeInvoke(this); });
            _gameOverShareBtn.onClick.AddListener(() => { OnShareBtnClicked_Event.SafeInvoke(this); });
            
            // The win panel's buttons raise the same events as the loss panel's, passing this
            // popup as the sender.
            _gameWinExitBtn.onClick.AddListener(() => { OnExitBtnClicked_Event.SafeInvoke(this); });
            _gameWinRestartBtn.onClick.AddListener(() => { OnRestartBtnClicked_Event.SafeInvoke(this); });
            _gameWinShareBtn.onClick.AddListener(() => { OnShareBtnClicked_Event.SafeInvoke(this); });
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            _gameOverExitBtn.onClick.RemoveAllListeners();
            _gameOverRestartBtn.onClick.RemoveAllListeners();
            _gameOverShareBtn.onClick.RemoveAllListeners();
            
            _gameWinExitBtn.onClick.RemoveAllListeners();
            _gameWinRestartBtn.onClick.RemoveAllListeners();
            _gameWinShareBtn.onClick.RemoveAllListeners();
        }
    }
}
