/*
 * Links an observer view to the component's model: when a model is applied, the view is detached
 * from the current Model, attached to the new model and refreshed at once. A null model only
 * detaches.
 */
using System;
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI
{
    public abstract class MGComponentWithModelView<T> :MGComponentWithModel<T> where T : Observable
    {
        protected abstract IObserver ObserverView { get; }

		protected override void OnApplyModel (T model)
		{
			base.OnApplyModel(model);
			if(Model != null)
			{
				this.Model.RemoveObserver(this.ObserverView);
			}
			
			if(model == null) return;
			
			model.AddObserver(this.ObserverView);
			this.ObserverView.OnObjectChanged(model);
		}

		protected override void OnModelChanged (T model)
		{
		}
    }
}
