/*
 * Moves the boss's FollowGirlPosition each frame by how far the girl's camera mount moved since
 * the last frame. Vertical motion is applied in full. Horizontal motion is scaled by how close the
 * boss is to the holding distance. IsFollowing tells states when the boss has caught up.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.Commands
{
    public class BossFollowGirlCommand : BossEnemyCommand<BossFollowGirlCommand.ParamsClass, object>
    {
        #region Fields

        private const float kRangeFromXDistanceFromGirlForXFollowingOn = 0.4f;

        public bool IsFollowing;
        private Vector3 _prevGirlPos;

        #endregion

        #region Class Methods

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            _prevGirlPos = Params.Girl.View.CameraMount.transform.position;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // The coefficient is 0 when the boss x is at or beyond girl x + hold + 0.4, and 1 at
            // or inside girl x + hold. E.g. girl x 0, hold 1.1 and boss x 1.3 give 0.5.
            float xFollowCoefficient = Mathf.InverseLerp(
                Params.Girl.View.CameraMount.transform.position.x + Params.XDistanceToHoldFromGirl +
                kRangeFromXDistanceFromGirlForXFollowingOn,
                Params.Girl.View.CameraMount.transform.position.x + Params.XDistanceToHoldFromGirl,
                Controller.FollowGirlPosition.x);
            // The test is strictly above 0.5, so in that example a boss at 1.3 is not yet
            // following.
            IsFollowing = xFollowCoefficient > 0.5f;

            Vector3 girlDelta = new Vector3(
                (Params.Girl.View.CameraMount.transform.position.x - _prevGirlPos.x) * xFollowCoefficient,
                Params.Girl.View.CameraMount.transform.position.y - _prevGirlPos.y, 0f);

            Vector3 targetPos = Controller.FollowGirlPosition + girlDelta;
            // MoveTowards caps each frame's step at 10 units.
            Controller.FollowGirlPosition =
                Vector3.MoveTowards(Controller.FollowGirlPosition, targetPos, 10f);
            // Stored after the move so the next frame uses only the girl motion of that frame.
            _prevGirlPos = Params.Girl.View.CameraMount.transform.position;
        }

        #endregion

        #region Nested Classes

        public class ParamsClass
        {
            #region Fields

            public readonly Courage.UI.Game.Characters.Girl.GirlController Girl;

            public readonly float XDistanceToHoldFromGirl;

            #endregion

            #region Constructors

            public ParamsClass(Courage.UI.Game.Characters.Girl.GirlController girl, float xDistanceToHoldFromGirl)
            {
                Girl = girl;
                XDistanceToHoldFromGirl = xDistanceToHoldFromGirl;
            }

            #endregion
        }

        #endregion
    }
}
