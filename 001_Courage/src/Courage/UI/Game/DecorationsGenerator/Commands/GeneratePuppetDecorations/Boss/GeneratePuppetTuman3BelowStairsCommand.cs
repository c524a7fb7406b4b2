/*
 * Supplies the GenerateTumanCommand base with small PuppetTuman sprites placed below the camera
 * mount, each living 7.5 to 8.5 seconds, spawned at a fixed 3 second interval. Unlike the other
 * fog generators, it does not attach a camera-following command. Instead it registers each sprite
 * for X parallaxing at a random depth in front of the girl layer. OnBeforeObjDestroy removes the
 * sprite from parallaxing, matching the registration in SetCustomTumanObjAssembly.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using Courage.UI.Game.Components;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;
using SyroLio.Utils;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    public class GeneratePuppetTuman3BelowStairsCommand : GenerateTumanCommand
    {
        #region API

        public GeneratePuppetTuman3BelowStairsCommand() { }

        #endregion

        #region Overrides of GenerateTumanCommand

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        protected override float GeneratedTumanLifeTime => UnityEngine.Random.Range(7.5f, 8.5f);

        /// <summary>
        /// Both bounds are 3, so the delay is 3 seconds every time.
        /// </summary>
        protected override float NextTumanGenerationDelay => UnityEngine.Random.Range(3f, 3f);

        protected override CSprite GetNewTumanCSpriteObj()
        {
            return WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetTuman);
        }

        protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
        {
            // X offset is 0.7 plus a value in [-0.3, 0.8], so sprites land 0.4 to 1.5 to the right
            // of the camera mount, and always 1.4 below it.
            obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.7f + UnityEngine.Random.Range(-0.3f, 0.8f), -1.4f, 0f);
            obj.transform.localScale *= UnityEngine.Random.Range(0.6f, 0.8f);
            // Subtracts 2 to 3 from the Girl layer's z, giving each sprite its own depth on that
            // side of the girl.
            MGTransformUtils.SetPosZ(obj.transform, View.Depths2DContainer.Girl.position.z - UnityEngine.Random.Range(2f, 3f));
            MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(
                    obj.SpriteRenderer,
                    0.3f,
                    0.6f,
                    15,
                    20,
                    0.04f,
                    0.07f,
                    3f,
                    6f,
                    true,
                    lifeTime,
                    true,
                    3f,
                    3f) })
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
            // Registration is done after the behaviour command is attached; the matching removal
            // is in OnBeforeObjDestroy.
            View.ParallaxController.AddObjForXParallaxing(obj.transform);
        }

        protected override void OnBeforeObjDestroy(CSprite obj)
        {
            // Base cleanup runs first, then the sprite leaves X parallaxing.
            base.OnBeforeObjDestroy(obj);
            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        #endregion

        #endregion
    }
}
