/*
 * Base for strategies bound to a UIController: the controller reference is set internally or
 * through the typed property, Initialize forwards to the OnInitialize hook, and TriggerSuppressed
 * defaults to false.
 */
namespace SyroLio.UI
{
    public abstract class UIControllerStrategy
    {
        internal UIController _controller;

        protected UIControllerStrategy() { }

        internal void Initialize() { OnInitialize(); }

        protected virtual void OnInitialize() { }
        
        public virtual bool TriggerSuppressed { get { return false; } }
    }

    public abstract class UIControllerStrategyTyped<T> : UIControllerStrategy
        where T : UIController
    {
        protected UIControllerStrategyTyped() { }

        public T Controller
        {
            // Throws InvalidCastException if the stored controller is not a T.
            get { return (T) _controller; }
            set { _controller = value; }
        }
    }
}
