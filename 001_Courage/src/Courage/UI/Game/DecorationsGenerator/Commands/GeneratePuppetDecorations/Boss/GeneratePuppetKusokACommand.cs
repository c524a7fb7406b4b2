/*
 * Spawns a row of PuppetKusokA decoration sprites that moves along X, all at the GrannyKusokA
 * depth, each kept relative to the girl's camera mount and moved by the parallax controller on X.
 * OnAwake registers the command with the parallax controller and OnReleaseResources removes it.
 * InstantiateNewObj and DestroyObj make the same pairing for each sprite, so every sprite added to
 * X parallaxing is removed when it is destroyed. Once all objects are destroyed, the rightmost
 * active sprite fades out after a delay.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using UnityEngine;
using SyroLio.Core;
using SyroLio.Utils;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    public class GeneratePuppetKusokACommand: GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region API

        public GeneratePuppetKusokACommand() { }

        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // The command is registered at the same z that InstantiateNewObj later gives each
            // sprite, so the command and its sprites parallax at one depth.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokA.position.z);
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
            CSprite spawnedObj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetKusokA);

            // Only z is overwritten; x and y stay as the factory and base placement set them.
            MGTransformUtils.SetPosZ(spawnedObj.transform, View.Depths2DContainer.GrannyKusokA.position.z);

            // Attaches a ChangeTargetPositionRelativelyToReferenceCommand with the camera mount as
            // reference, passing the three flags as given; DestroyObj terminates this same
            // component.
            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(spawnedObj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                spawnedObj.gameObject,
                Controller.Girl.View.CameraMount.gameObject,
                false,
                true,
                true
            ) });

            // Registration happens here, once per sprite, and DestroyObj undoes it.
            View.ParallaxController.AddObjForXParallaxing(spawnedObj.transform);

            return spawnedObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);
            // The follow command attached in InstantiateNewObj is terminated here so it does not
            // outlive the sprite's use.
            obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);

            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            base.FinishCommandOnAllObjsDestroyed();

            // ignoreTimeScale is false, so the 25 second wait runs on scaled game time. If the
            // command has stopped or no active sprite is left when the wait ends, the IsRunning
            // and null checks skip the fade; otherwise alpha goes to 0 over 0.4 s.
            DOVirtual.DelayedCall(25f, delegate {
                if (IsRunning && MostRightActiveObj != null)
                {
                    MostRightActiveObj.SpriteRenderer.DOFade(0f, 0.40f);
                }
            }, false);
        }

        #endregion
        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        /// <summary>
        /// No extra X offset is added between successive sprites.
        /// </summary>
        protected override float NextObjXOffset => 0f;

        protected override bool SpawnYPosByPercentagedDistance => false;

        /// <summary>
        /// Top and bottom bounds are both -0.25, so the range leaves no vertical variation between
        /// sprites.
        /// </summary>
        protected override float TopPointOfSpawningRange => -0.25f;

        protected override float BotPointOfSpawningRange => -0.25f;

        protected override Vector3 GenerationMovingVector => Vector3.right;


        #endregion

        #endregion
    }
}
