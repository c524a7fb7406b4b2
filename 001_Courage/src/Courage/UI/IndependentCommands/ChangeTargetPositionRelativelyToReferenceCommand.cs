/*
 * Keeps a target following a reference by adding the reference's frame-to-frame displacement to
 * the target. The offset between them stays as it was, and the target is not moved onto the
 * reference. Awake copies optional parameters over the public fields and records the reference's
 * position. After that, Update or LateUpdate, chosen by IsInLateUpdate, applies the movement made
 * since the last recorded position.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.IndependentCommands
{
    /// <summary>
    /// Простая команда, перемещает врагета согласно позиции референса с возможностью определиться что нужно позиционировать по горизонтали и вертикали
    /// </summary>
    public class ChangeTargetPositionRelativelyToReferenceCommand : StateCommand<ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass>
    {
        public GameObject GoTarget;
        public GameObject GoReference;
        public bool IsInLateUpdate;
        public bool IsChangeByX = true;
        public bool IsChangeByY = true;

        /// <summary>
        /// Reference position after the last applied move; each delta is measured from here.
        /// </summary>
        private Vector3 _prevReferencePos;

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Without parameters the public field values are used; GoReference must already be
            // set, because its position is read just below.
            if (Params != null)
            {
                GoTarget = Params.GoTarget;
                GoReference = Params.GoReference;
                IsChangeByX = Params.IsChangeByX;
                IsChangeByY = Params.IsChangeByY;

                IsInLateUpdate = Params.IsInLateUpdate;
            }

            _prevReferencePos = GoReference.transform.position;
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
            // LateUpdate runs after every Update in the frame, so a reference moved in Update is
            // followed within the same frame.
            if (IsInLateUpdate)
            {
                ChangePosition();
            }
        }

        private void ChangePosition()
        {
            if (GoTarget == null
                || GoReference == null)
            {
                return;
            }

            // An unmoved reference leaves both the target and the stored position unchanged.
            if (GoReference.transform.position == _prevReferencePos)
            {
                return;
            }

            // Disabled axes and z contribute 0. Example: the reference goes from (2, 5, 0) to (3,
            // 7, 0) with IsChangeByX false, so the target moves by (0, 2, 0).
            Vector3 deltaPos = new Vector3(IsChangeByX == false ? 0 : GoReference.transform.position.x - _prevReferencePos.x
                , IsChangeByY == false ? 0 : GoReference.transform.position.y - _prevReferencePos.y
                , 0);

            GoTarget.transform.position += deltaPos;

            // The full position is stored, including disabled axes, so movement along them is
            // dropped rather than applied later if that axis is enabled.
            _prevReferencePos = GoReference.transform.position;
        }

        #region Nested Types

        public class ParamsClass
        {
            public readonly GameObject GoTarget;
            public readonly GameObject GoReference;
            public readonly bool IsChangeByX = true;
            public readonly bool IsChangeByY = true;
            public readonly bool IsInLateUpdate;

            public ParamsClass(GameObject goTarget
                , GameObject goReference
                , bool isChangeByX
                , bool isChangeByY
                , bool isInLateUpdate
)
            {
                GoTarget = goTarget;
                GoReference = goReference;

                IsChangeByX = isChangeByX;
                IsChangeByY = isChangeByY;

                IsInLateUpdate = isInLateUpdate;
            }

            // Follows in LateUpdate; by default only on Y, as the boss strips do.
            public ParamsClass(GameObject goTarget, GameObject goReference, bool trackX = false, bool trackY = true)
                : this(goTarget, goReference, trackX, trackY, true)
            {
            }
        }

        #endregion
    }
}
