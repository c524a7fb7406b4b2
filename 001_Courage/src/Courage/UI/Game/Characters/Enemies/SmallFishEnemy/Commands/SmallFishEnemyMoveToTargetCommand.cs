/*
 * Each frame, steers a small fish toward the girl. Vertical motion speeds up as the fish closes
 * in, and a random drift is added that partly fades. The view gets the direction from the target
 * to the fish to orient by, and that direction is reset to its default on release.
 */
using System;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy.Commands
{
    public class SmallFishEnemyMoveToTargetCommand : CommonEnemyCommand<SmallFishEnemyMoveToTargetCommand.ParamsClass, object>
    {
        public new SmallFishEnemyView View
        {
            get { return (SmallFishEnemyView) Controller.View; }
        }
        
        private const float kRangeForBeginingMultiplyingSpeed = 2f;
        private const float kMaxYSpeedMultiplyier = 2f;

        private float _yAditionalSpeed;
        private float _yAditionalSpeedPower;

        public class ParamsClass
        {
            public readonly GirlController Target;

            public ParamsClass(GirlController target)
            {
                Target = target;
            }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            _yAditionalSpeed = UnityEngine.Random.Range(0f, -0.3f);

            _yAditionalSpeedPower = 1f;
            // Linear fade of the drift weight from 1 to 0 over 3 s.
            DOTween.To(() => _yAditionalSpeedPower, x => _yAditionalSpeedPower = x, 0f, 3f).SetEase(Ease.Linear);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            float distanceToOponent = Params.Target.transform.position.x - transform.position.x;

            // Let d be the target x minus the fish x, capped at 2. A d of 2 or more gives 0, d = 1
            // gives 0.5 and d = 0 gives 1, so speedFactor runs from 1 to 2. d has no lower bound:
            // a fish past the target at d = -1 gets 1.5, a factor of 2.5.
            float yMultiplier = (kMaxYSpeedMultiplyier - 1f) * (1f - Mathf.Min(distanceToOponent, kRangeForBeginingMultiplyingSpeed) / kRangeForBeginingMultiplyingSpeed);
            
            float speedFactor = 1f + yMultiplier;
            Vector3 targetDirection = (Params.Target.transform.position - transform.position).normalized;
            
            Vector3 speedVector = targetDirection * Model.MoovingSpeed * Time.deltaTime;
            Vector3 normalModifiedSpeedVector = new Vector3(speedVector.x, speedVector.y * speedFactor, speedVector.z);
            
            // The drift per second is (|y| + 0.3·power, y·power, 0). With y = -0.2 it starts at
            // (0.5, -0.2) and after 3 s is (0.2, 0), because the |y| part does not fade.
            transform.position += normalModifiedSpeedVector + new Vector3(Mathf.Abs(_yAditionalSpeed) + 0.3f * _yAditionalSpeedPower, _yAditionalSpeed * _yAditionalSpeedPower, 0f) * Time.deltaTime;

            View.VectorDirectionToLookAt = transform.position - Params.Target.transform.position;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.VectorDirectionToLookAt = View.DefaultVectorDirectionToLookAt;
        }
    }
}
