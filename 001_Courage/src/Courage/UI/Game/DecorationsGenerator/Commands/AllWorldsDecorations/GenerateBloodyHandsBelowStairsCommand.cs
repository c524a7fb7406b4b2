/*
 * Reuses the wallpaper bloody-hands generator for hands placed under the stairs. These hands use
 * the stairs' hands depth, wider gaps, and a range below the spawn line.
 */
using Courage.Enums.Game.WorldDecorations;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GenerateBloodyHandsBelowStairsCommand :
        GenerateBloodyHandsOnWallpapersCommand
    {
        #region Event Callbacks

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Undoes the command-level X parallax registration that the parent makes in its
            // OnAwake. Each hand is still added to XY parallax by the parent's InstantiateNewObj.
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite bloodyHands = base.InstantiateNewObj();

            // Overrides the depth the parent set.
            bloodyHands.transform.SetPosZ(View.Depths2DContainer.BloodyHandsOnStairs.position.z);

            return bloodyHands;
        }

        /// <summary>
        /// The gap between hands is 0.01 to 0.3, drawn again on each read.
        /// </summary>
        protected override float NextObjXOffset
        {
            get { return Random.Range(0.01f, 0.3f); }
        }

        protected override float TopPointOfSpawningRange
        {
            get { return -0.03f; }
        }

        /// <summary>
        /// The range runs from -0.03 down to -0.3.
        /// </summary>
        protected override float BotPointOfSpawningRange
        {
            get { return -0.3f; }
        }

        #endregion
    }
}
