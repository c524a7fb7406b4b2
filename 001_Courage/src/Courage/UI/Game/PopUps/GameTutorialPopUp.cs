/*
 * Tutorial popup that shows one hint text chosen by an ETutorialType and reports the continue
 * button through OnContinueBtnClicked_Event. OnStart requires a ParamsClass as args[0], wires the
 * button and switches the four texts on or off. OnReleaseResources removes the button's listeners.
 */
using System;
using Courage.Enums;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.PopUps {
    public class GameTutorialPopUp : UIAnimatedPopUpController {
        public class ParamsClass {
            public readonly ETutorialType TutorialType;

            public ParamsClass(ETutorialType tutorialType) {
                TutorialType = tutorialType;
            }
        }
        
        public event Action<GameTutorialPopUp> OnContinueBtnClicked_Event;
        
        [SerializeField]
        protected Button ContinueBtn;
        
        [SerializeField]
        protected Text GameBeginTxt;

        [SerializeField]
        protected Text FirsCrawlingTxt;

        [SerializeField]
        protected Text FirsBossTxt;

        [SerializeField]
        protected Text FirsBossAttackTxt;

        public ParamsClass Params;

        public override void OnStart(object[] args) {
            base.OnStart(args);

            // There is no length check here, so calling OnStart with an empty args array throws.
            Params = (ParamsClass)args[0];

            ContinueBtn.onClick.AddListener(() => {
                OnContinueBtnClicked_Event.SafeInvoke(this);
            });
            
            // Each text is active only when its type matches, so at most one is visible; a type
            // outside these four hides them all.
            GameBeginTxt.gameObject.SetActive(Params.TutorialType == ETutorialType.GameBegin);
            FirsCrawlingTxt.gameObject.SetActive(Params.TutorialType == ETutorialType.FirsCrawling);
            FirsBossTxt.gameObject.SetActive(Params.TutorialType == ETutorialType.FirsBoss);
            FirsBossAttackTxt.gameObject.SetActive(Params.TutorialType == ETutorialType.FirsBossAttack);
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            
            ContinueBtn.onClick.RemoveAllListeners();
        }
    }
}
