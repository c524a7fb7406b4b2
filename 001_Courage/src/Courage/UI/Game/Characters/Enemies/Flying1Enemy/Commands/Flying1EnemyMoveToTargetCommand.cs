/*
 * Steers the flying enemy straight at the girl's current position each frame at the model's speed.
 * It boosts the vertical part of the step as the horizontal gap to the girl shrinks. Once the
 * enemy passes to the girl's left, it starts a single 4 s timer. If the command is still running
 * when the timer fires, the enemy switches to the run-out state with the walking vector.
 */
using UnityEngine;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Girl;
using DG.Tweening;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy.Commands
{
    public class Flying1EnemyMoveToTargetCommand : CommonEnemyCommand<Flying1EnemyMoveToTargetCommand.ParamsClass, object>
    {
        private const float kRangeForBeginingMultiplyingSpeed = 20;
        private const float kMaxYSpeedMultiplyier = 1.8F;

        /// <summary>
        /// Ensures only one surrender timer is started per command.
        /// </summary>
        private bool _surrendDelayStarted;

        public Flying1EnemyMoveToTargetCommand()
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            float distanceToGirlX = transform.position.x - Params.Target.transform.position.x;
            // Gap capped at 20, then turned into a y factor. A gap of 20 or more gives 1.0, a gap
            // of 10 gives 1 + 0.8 * 0.5 = 1.4, and a gap of 0 gives 1.8. A negative gap of -5,
            // once past the girl, gives 1 + 0.8 * 1.25 = 2.0.
            float multiplyedDistX = Mathf.Min(distanceToGirlX, kRangeForBeginingMultiplyingSpeed);
            float mult = (kMaxYSpeedMultiplyier - 1) * (1 - multiplyedDistX / kRangeForBeginingMultiplyingSpeed);
            float yMult = 1 + mult;
            Vector3 direction = (Params.Target.transform.position - transform.position).normalized;
            Vector3 distance = direction * Model.MoovingSpeed * Time.deltaTime;
            // Only y is scaled, so the step is longer than MoovingSpeed * deltaTime whenever the
            // direction has a vertical part.
            Vector3 forwardMove = new Vector3(distance.x, distance.y * yMult, distance.z);
            transform.position += forwardMove;
            if (!_surrendDelayStarted && transform.position.x < Params.Target.transform.position.x)
            {
                _surrendDelayStarted = true;
                // Uses scaled time because of the false argument; the IsRunning check stops the
                // state change if the command ended first.
                DOVirtual.DelayedCall(4, () =>
                {
                    if (!IsRunning)
                    {
                        return;
                    }
                    Controller.ApplyEnemyRunOutState(new CommonEnemyRunOutState.ParamsClass(Params.WalkingVector));
                }, false);
            }
        }

        public class ParamsClass
        {
            public readonly GirlController Target;
            public readonly Vector3 WalkingVector;

            public ParamsClass(GirlController target, Vector3 walkingVector)
            {
                Target = target;
                WalkingVector = walkingVector;
            }
        }
    }
}
