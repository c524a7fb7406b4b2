/*
 * Supplies the GenerateTumanCommand base with larger PuppetTuman sprites that each live 7 to 12
 * seconds. Each sprite is placed at offset (0.48, 0.1) from the girl's camera mount and set just
 * past the GrannyKusokA depth. Its position is then tied to the camera mount, and
 * GrannyTumanBehaviourCommand drives it. The behaviour command reports its end to the base's
 * OnTumanLifeFinished, so the base handles each sprite's lifetime and removal.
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
    public class GeneratePuppetTuman2Command : GenerateTumanCommand
    {
        #region API

        public GeneratePuppetTuman2Command() { }

        #endregion

        #region Overrides of GenerateTumanCommand

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        /// <summary>
        /// The value is drawn anew each time the property is read.
        /// </summary>
        protected override float GeneratedTumanLifeTime => UnityEngine.Random.Range(7f, 12f);

        protected override CSprite GetNewTumanCSpriteObj()
        {
            return WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetTuman);
        }

        protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
        {
            // Only x and y of this offset survive, because SetPosZ below replaces z.
            obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, 0.1f, 0f);
            // Compounds with the factory's scale: a factory scale of 1 becomes 1.4 to 1.7.
            obj.transform.localScale *= UnityEngine.Random.Range(1.4f, 1.7f);
            // Sits 0.01 past the GrannyKusokA layer, between it and the next depth.
            MGTransformUtils.SetPosZ(obj.transform, View.Depths2DContainer.GrannyKusokA.position.z + 0.01f);
            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                obj.gameObject,
                Controller.Girl.View.CameraMount.gameObject,
                true,
                true,
                true) });
            // The lifeTime from the base is passed through unchanged, and the responder returns
            // control to OnTumanLifeFinished when the behaviour command ends.
            MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] {
                    new GrannyTumanBehaviourCommand.ParamsClass(
                        obj.SpriteRenderer,
                        0.7f,
                        1.4f,
                        15,
                        20,
                        0.04f,
                        0.200f,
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
