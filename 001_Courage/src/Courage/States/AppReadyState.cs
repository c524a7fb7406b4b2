/*
 * Final app state. It registers as an observer of the app model from start until its resources are
 * released, and it initializes the ads service on start.
 */
using Courage.UI.Ads;
using SyroLio;
using SyroLio.Core;

namespace Courage.States
{
    public sealed class AppReadyState : AppState, IObserver
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            
            Controller.Model.AddObserver(this);

            AdsService.Initialize();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            
            Controller.Model.RemoveObserver(this);
        }

        public void OnObjectChanged(Observable observable)
        {
             
        }
    }
}
