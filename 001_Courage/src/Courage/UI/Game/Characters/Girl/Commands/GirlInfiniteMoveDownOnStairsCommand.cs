/*
 * A girl command that has no finish call of its own; each frame it moves the girl along the
 * walking vector at the model's walking speed, scaled by frame time.
 */
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.Commands
{
	public class GirlInfiniteMoveDownOnStairsCommand : GirlCommand<object[], object>
	{
		public GirlInfiniteMoveDownOnStairsCommand()
		{
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			transform.position += Controller.WalkingVector * Model.WalkingSpeed * Time.deltaTime;
		}
	}
}
