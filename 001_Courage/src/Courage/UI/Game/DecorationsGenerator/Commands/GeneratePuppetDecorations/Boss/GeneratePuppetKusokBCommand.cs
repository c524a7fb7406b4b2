/*
 * Spawns a row of PuppetKusokB decoration sprites that moves along X, all at the GrannyKusokB
 * depth, each kept relative to the girl's camera mount and moved by the parallax controller on X.
 * The command is registered with the parallax controller between OnAwake and OnReleaseResources.
 * Each sprite is registered on creation and unregistered, with its follow command terminated, on
 * destruction. After every object is destroyed, a delayed call fades the rightmost active sprite.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    public class GeneratePuppetKusokBCommand: GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region API

        public GeneratePuppetKusokBCommand() { }

        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Uses the same GrannyKusokB z that each spawned sprite receives, keeping the command
            // and its objects on one parallax layer.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokB.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        protected override CSprite InstantiateNewObj()
        {
            CSprite spawnedObj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetKusokB);

            // Overwrites only z; x and y come from the factory and the base placement.
            MGTransformUtils.SetPosZ(spawnedObj.transform, View.Depths2DContainer.GrannyKusokB.position.z);

            // Binds the sprite to the camera mount through
            // ChangeTargetPositionRelativelyToReferenceCommand; the flags are passed unchanged,
            // and DestroyObj later terminates this component.
            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(spawnedObj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                spawnedObj.gameObject,
                Controller.Girl.View.CameraMount.gameObject,
                false,
                true,
                true) });

            View.ParallaxController.AddObjForXParallaxing(spawnedObj.transform);

            return spawnedObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);
            // Stops the follow command that InstantiateNewObj attached, then the sprite leaves X
            // parallaxing.
            obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);

            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            base.FinishCommandOnAllObjsDestroyed();

            // The delay uses scaled time because ignoreTimeScale is false. After 25 s the callback
            // fades MostRightActiveObj to alpha 0 over 0.4 s, but only if the command is still
            // running and such a sprite exists.
            DOVirtual.DelayedCall(25f, delegate
            {
                if (IsRunning && MostRightActiveObj != null)
                {
                    MostRightActiveObj.SpriteRenderer.DOFade(0f, 0.40f);
                }
            }, false);
        }

        #endregion
        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        /// <summary>
        /// Adds no X offset between successive sprites.
        /// </summary>
        protected override float NextObjXOffset => 0f;

        protected override bool SpawnYPosByPercentagedDistance => false;

        /// <summary>
        /// Top and bottom are both 0.40, so every sprite gets the same Y bound.
        /// </summary>
        protected override float TopPointOfSpawningRange => 0.40f;

        protected override float BotPointOfSpawningRange => 0.40f;

        protected override Vector3 GenerationMovingVector => Vector3.right;


        #endregion

        #endregion
    }
}
