/*
 * Rate-the-game popup with no, remind-later and OK buttons, each forwarded as an event that
 * carries this popup. Awake adds the listeners and OnReleaseResources removes all of them. OnStart
 * takes an optional ParamsClass as the first argument.
 */
using System;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.PopUps {
    public class RateGamePopUp : UIAnimatedPopUpController {
        /// <summary>
        /// Has no members, so Params only shows whether an argument object was supplied.
        /// </summary>
        public class ParamsClass {
            
        }
        
        public event Action<RateGamePopUp> OnNoBtnClicked_Event;
        public event Action<RateGamePopUp> OnRemindLaterBtnClicked_Event;
        public event Action<RateGamePopUp> OnOkBtnClicked_Event;

        public ParamsClass Params { get; private set; }
        
        [SerializeField]
        protected Button NoBtn;
        [SerializeField]
        protected Button RemindLaterBtn;
        [SerializeField]
        protected Button OkBtn;

        public override void OnStart(object[] args) {
            base.OnStart(args);
            // Params stays unchanged when no argument is given. Unlike the tutorial popup, this
            // popup accepts an empty args array.
            if (args.Length > 0) {
                Params = (ParamsClass)args[0];
            }
        }

        protected override void Awake() {
            base.Awake();

            NoBtn.onClick.AddListener(() => { OnNoBtnClicked_Event.SafeInvoke(this); });
            RemindLaterBtn.onClick.AddListener(() => { OnRemindLaterBtnClicked_Event.SafeInvoke(this); });
            OkBtn.onClick.AddListener(() => { OnOkBtnClicked_Event.SafeInvoke(this); });
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            NoBtn.onClick.RemoveAllListeners();
            RemindLaterBtn.onClick.RemoveAllListeners();
            OkBtn.onClick.RemoveAllListeners();
        }
    }
}
