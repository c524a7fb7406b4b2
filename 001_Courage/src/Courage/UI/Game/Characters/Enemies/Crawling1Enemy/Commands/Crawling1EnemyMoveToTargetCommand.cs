/*
 * Moves the crawling enemy each frame along a fixed walking vector at the model's speed, without
 * steering toward any target.
 */
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy.Commands
{
    public class Crawling1EnemyMoveToTargetCommand : Crawling1EnemyCommand<Crawling1EnemyMoveToTargetCommand.ParamsClass, object>
    {
        public Crawling1EnemyMoveToTargetCommand()
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Frame-rate independent: with a unit vector, speed 2 and deltaTime 0.02, the step is
            // 0.04 units. A longer vector scales the speed.
            transform.position += (Params.WalkingVector * Model.MoovingSpeed * Time.deltaTime);
        }

        public class ParamsClass
        {
            public readonly Vector3 WalkingVector;

            public ParamsClass(Vector3 walkingVector)
            {
                WalkingVector = walkingVector;
            }
        }
    }
}
