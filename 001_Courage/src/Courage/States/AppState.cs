/*
 * Base for app states, giving shortcuts to the AppController singleton and its model.
 */
using SyroLio.Core;

namespace Courage.States
{
    public abstract class AppState : StateCommand
    {
        
        public AppController Controller { get { return MonoSingleton<AppController>.Instance; } }

        public AppModel Model { get { return Controller.Model; } }
    }
}
