using SyroLio.Core;

namespace SyroLio.UI
{
    /// <summary>
    /// Observes its Model: each change of the model calls OnModelChanged. Setting Model calls
    /// OnApplyModel with the new model while Model still holds the old one.
    /// </summary>
    public abstract class MGComponentWithModel<T> : MGComponent, IObserver where T : Observable
    {
        private T _model;

        public T Model
        {
            get { return _model; }
            set
            {
                OnApplyModel(value);
                _model = value;
            }
        }

        protected virtual void OnApplyModel(T model)
        {
            if (_model != null)
                _model.RemoveObserver(this);
            if (model != null)
                model.AddObserver(this);
        }

        protected virtual void OnModelChanged(T model)
        {
        }

        void IObserver.OnObjectChanged(Observable observable)
        {
            OnModelChanged((T)observable);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            if (_model != null)
                _model.RemoveObserver(this);
        }
    }
}
