/*
 * Keeps the heart icons in sync with the girl's health by observing her model. On start it
 * registers as an observer and syncs once right away, so the hearts are correct before any change
 * is reported.
 */
using System;
using Courage.Domain.Game;
using Courage.UI.Game.Characters;
using SyroLio.Core;

namespace Courage.UI.Game.Commands
{
	public class GameUpdateViewUI :GameCommand<object[],object>, IObserver
	{
		private bool _oneHitLeftMusicPlayed = false;
		private GirlModel _observableModel;
		public GameUpdateViewUI()
		{
			
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			_observableModel = Controller.Girl.Model;
			_observableModel.AddObserver (this);
			OnObjectChanged (Controller.Girl.Model);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			if (_observableModel != null) 
			{
				_observableModel.RemoveObserver (this);
			}
		}
	

		public void OnObjectChanged(Observable observable)
		{
			if (observable is GirlModel) 
			{
				GirlModel casted = (GirlModel)observable;
				// Heart i is full when i is less than Health. Example: Health 2 with three hearts
				// gives full, full, empty.
				for (int i = 0; i < View.UIHearts.Length; i++) {
					View.UIHearts [i].IsFull = i < casted.Health;
				}
				// Heart index 1 empties once Health is 1 or less. The flag makes the one-hit-left
				// music play only once per command, even if health later changes again. At least
				// two hearts are required.
				if (!_oneHitLeftMusicPlayed && !View.UIHearts [1].IsFull) {
					_oneHitLeftMusicPlayed = true;
					View.PlayOneHitLeftMusic (Controller);
				}
			}
		}
	}
}
