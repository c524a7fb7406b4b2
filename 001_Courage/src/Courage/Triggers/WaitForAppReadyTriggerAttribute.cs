/*
 * Holds a UI controller's start until the app is ready. It finishes at once if the app is already
 * ready, and otherwise waits for the Ready event.
 */
using SyroLio.Core;
using SyroLio.UI;

namespace Courage.Triggers
{
    public sealed class WaitForAppReadyTriggerAttribute : UIControllerTriggerAttribute
    {
        public override void OnControllerStart(UIController controller)
        {
            if (AppController.Instance.IsReady)
            {
                FinishTrigger();
                return;
            }

            AppController.Instance.Ready += OnApplicationReady;
        }

        /// <summary>
        /// Unsubscribes before finishing so the trigger finishes only once. A Ready event raised
        /// while IsReady is false leaves it waiting.
        /// </summary>
        private void OnApplicationReady()
        {
            if (AppController.Instance.IsReady)
            {
                AppController.Instance.Ready -= OnApplicationReady;
                FinishTrigger();
            }
        }
    }
}
