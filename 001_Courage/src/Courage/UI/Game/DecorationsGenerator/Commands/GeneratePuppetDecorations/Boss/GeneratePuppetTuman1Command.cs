/*
 * Supplies the GenerateTumanCommand base with PuppetTuman sprites that each live 7 to 12 seconds.
 * Each sprite is placed at a fixed offset from the girl's camera mount, scaled by a random factor
 * and set just past the Wallpapers depth. Its position is then tied to the camera mount, and
 * GrannyTumanBehaviourCommand animates it. When that behaviour command finishes, the base's
 * OnTumanLifeFinished receives the result, so the base decides what happens to the sprite
 * afterwards.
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
    public class GeneratePuppetTuman1Command : GenerateTumanCommand
    {
        #region API

        public GeneratePuppetTuman1Command() { }

        #endregion

        #region Overrides of GenerateTumanCommand

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        /// <summary>
        /// The getter draws a new value on each read, so two reads give different lifetimes.
        /// </summary>
        protected override float GeneratedTumanLifeTime => UnityEngine.Random.Range(7f, 12f);

        protected override CSprite GetNewTumanCSpriteObj()
        {
            return WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetTuman);
        }

        protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
        {
            // The full position is set first and SetPosZ then replaces z, so the camera mount's z
            // does not reach the final depth; only the 0.48 and -0.7 offsets on x and y matter.
            obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, -0.7f, 0f);
            // Multiplies instead of assigning, so a factor of 0.85 to 1.09 applies on top of
            // whatever scale the factory produced.
            obj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.09f);
            MGTransformUtils.SetPosZ(obj.transform, View.Depths2DContainer.Wallpapers.position.z + 0.01f);
            // Keeps the sprite placed relative to the camera mount; the flags are passed
            // unchanged.
            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                obj.gameObject,
                Controller.Girl.View.CameraMount.gameObject,
                true,
                true,
                true) }
            );
            // The lifeTime chosen by the base is handed to the behaviour command, and the
            // responder on its AsyncToken calls OnTumanLifeFinished when it ends.
            MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(
                    obj.SpriteRenderer,
                    0.5f,
                    1f,
                    10,
                    14,
                    0.04f,
                    0.13f,
                    3f,
                    6f,
                    true,
                    lifeTime,
                    true,
                    3f,
                    3f) })
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
        }

        #endregion

        #endregion
    }
}
