using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI
{
    /// <summary>
    /// Registers with UIManager and runs OnInitialize on Awake. On Start it runs the
    /// UIControllerTriggerAttributes on its type; once all have finished it takes its args from
    /// UIManager and calls OnStart(args), or OnStart() when there are none.
    /// </summary>
    public abstract class UIController : MGMonoBehaviour
    {
        private int _pendingTriggers;

        protected override void Awake()
        {
            base.Awake();
            UIManager.RegisterController(this);
            OnInitialize();
        }

        protected override void Start()
        {
            base.Start();
            var triggers = GetType().GetCustomAttributes(typeof(UIControllerTriggerAttribute), true);
            _pendingTriggers = triggers.Length;
            if (_pendingTriggers == 0)
            {
                StartController();
                return;
            }
            foreach (UIControllerTriggerAttribute trigger in triggers)
                trigger.Finish += OnTriggerFinish;
            foreach (UIControllerTriggerAttribute trigger in triggers)
                trigger.OnControllerStart(this);
        }

        private void OnTriggerFinish(UIControllerTriggerAttribute trigger)
        {
            trigger.Finish -= OnTriggerFinish;
            if (--_pendingTriggers == 0)
                StartController();
        }

        private void StartController()
        {
            var args = UIManager.PollArgs(this);
            if (args.Length == 0)
                OnStart();
            else
                OnStart(args);
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStart(object[] args)
        {
        }

        public void LoadScene<T>(params object[] args) where T : UISceneController
        {
            UIManager.Load(typeof(T), args);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            UIManager.UnregisterController();
        }
    }

    /// <summary>
    /// The controller of a scene. Blocker, when set, is shown to block input.
    /// </summary>
    public class UISceneController : UIController
    {
        public GameObject Blocker;

        internal void ShowBlocker()
        {
            if (Blocker != null)
                Blocker.SetActive(true);
        }

        internal void HideBlocker()
        {
            if (Blocker != null)
                Blocker.SetActive(false);
        }
    }
}
