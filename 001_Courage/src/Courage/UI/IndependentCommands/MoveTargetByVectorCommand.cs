/*
 * Moves a target at constant velocity. Each frame it adds direction times speed times the frame
 * time to the target's position, in Update or in LateUpdate as IsInLateUpdate selects. Awake
 * copies optional parameters over the public fields, which can still be changed while the command
 * runs.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.IndependentCommands
{
    public class MoveTargetByVectorCommand : StateCommand<MoveTargetByVectorCommand.ParamsClass>
    {
        // vars
        public GameObject GoTarget;
        public Vector3 CurrentDirectionalVector;
        public float CurrSpeed;
        public bool IsInLateUpdate;

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            if (Params != null)
            {
                GoTarget = Params.GoTarget;
                CurrentDirectionalVector = Params.DirectionalVector;
                CurrSpeed = Params.Speed;
                IsInLateUpdate = Params.IsInLateUpdate;
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (IsInLateUpdate == false)
            {
                ChangePosition();
            }
        }

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();
            if (IsInLateUpdate)
            {
                ChangePosition();
            }
        }

        private void ChangePosition()
        {
            if (GoTarget == null)
            {
                return;
            }

            // Multiplying by Time.deltaTime makes the speed per second. The vector is not
            // normalized, so its length also scales the speed: direction (2, 0, 0), speed 3 and a
            // 0.02 s frame move the target 0.12 on x.
            Vector3 deltaVector = CurrentDirectionalVector
                                  * CurrSpeed
                                  * Time.deltaTime;

            GoTarget.transform.position += deltaVector;
        }

        #region Nested Types

        public class ParamsClass
        {
            public readonly GameObject GoTarget;
            public readonly Vector3 DirectionalVector;
            public readonly bool IsInLateUpdate;
            public readonly float Speed;

            public ParamsClass(GameObject goTarget, Vector3 directionalVector, bool isInLateUpdate, float speed)
            {
                GoTarget = goTarget;

                DirectionalVector = directionalVector;

                IsInLateUpdate = isInLateUpdate;

                Speed = speed;
            }
        }

        #endregion
    }
}
