/*
 * Scatters bloody-hand decorations along the wallpaper, each moving under parallax. Every hand is
 * one of four hand types, with a random rotation and size. InstantiateNewObj uses the type chosen
 * in the previous OnObjectSpawned, so the first hand is always type 1 and each later type is
 * re-picked through EnumUtils.Random. The command registers itself for X parallax at the hands
 * depth during its run, and each hand stays registered for XY parallax until DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GenerateBloodyHandsOnWallpapersCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Each value maps to one of the four hand decorations in InstantiateNewObj.
        /// </summary>
        public enum EObjType
        {
            T1,
            T2,
            T3,
            T4
        }

        /// <summary>
        /// Starts at T1, the enum default, and is re-picked after every spawn.
        /// </summary>
        private EObjType _generateObjType;

        #region Event Callbacks

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,
                View.Depths2DContainer.BloodyHands.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite bloodyHands = null;

            // Every EObjType value has a case, so bloodyHands is set before it is used.
            switch (_generateObjType)
            {
                case EObjType.T1:
                    bloodyHands = UI.Game.Factories.WorldAttributesFactory.Instance
                        .CreateDecoration(EWorldAttributeType.BloodyHand1);
                    break;

                case EObjType.T2:
                    bloodyHands = UI.Game.Factories.WorldAttributesFactory.Instance
                        .CreateDecoration(EWorldAttributeType.BloodyHand2);
                    break;

                case EObjType.T3:
                    bloodyHands = UI.Game.Factories.WorldAttributesFactory.Instance
                        .CreateDecoration(EWorldAttributeType.BloodyHand3);
                    break;

                case EObjType.T4:
                    bloodyHands = UI.Game.Factories.WorldAttributesFactory.Instance
                        .CreateDecoration(EWorldAttributeType.BloodyHand4);
                    break;
            }

            // Applies a random rotation of 0–360° and a scale factor of 0.85–1.1. For example, a
            // factor of 0.9 turns scale 1 into 0.9.
            bloodyHands.transform.Rotate(0, 0, Random.Range(0f, 360f));
            bloodyHands.transform.localScale *= Random.Range(0.85f, 1.1f);

            bloodyHands.transform.SetPosZ(View.Depths2DContainer.BloodyHands.position.z);

            View.ParallaxController.AddObjForXYParallaxing(bloodyHands.transform);
            return bloodyHands;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }


        /// <summary>
        /// The gap between hands is 0.01 to 0.2, drawn again on each read.
        /// </summary>
        protected override float NextObjXOffset
        {
            get { return Random.Range(0.01f, 0.2f); }
        }

        /// <summary>
        /// Hands spawn between 0.5 and 0.1.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return 0.5f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 0.1f; }
        }

        protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);

            // Chooses the type for the next hand, not this one.
            _generateObjType = EnumUtils.Random<EObjType>();
        }

        #endregion
    }
}
