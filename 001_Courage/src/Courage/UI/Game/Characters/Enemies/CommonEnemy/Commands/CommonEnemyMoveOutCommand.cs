/*
 * Moves a common enemy along WalkingVector at the model's speed every frame, until the command is
 * ended elsewhere.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands
{
	public class CommonEnemyMoveOutCommand : CommonEnemyCommand<CommonEnemyMoveOutCommand.ParamsClass, object>
	{
		#region Class Methods

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Scaled by deltaTime, so e.g. a vector of (1,0,0) at speed 2 moves 2 units per
			// second.
			transform.position += Params.WalkingVector * Model.MoovingSpeed * Time.deltaTime;
		}

		#endregion

		#region Nested Classes

		public class ParamsClass
		{
			#region Fields

			public readonly Vector3 WalkingVector;

			#endregion

			#region Constructors

			public ParamsClass(Vector3 walkingVector)
			{
				WalkingVector = walkingVector;
			}

			#endregion
		}

		#endregion
	}
}
