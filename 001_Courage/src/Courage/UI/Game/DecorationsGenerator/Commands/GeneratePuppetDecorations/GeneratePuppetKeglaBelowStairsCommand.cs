/*
 * Spawns Kegla sprites below the stairs. Each sprite is mirrored at random, scaled two to three
 * times and turned between 0 and -120 degrees. It is placed at a random z between the
 * HospitalNearestDropCountersEdge and HospitalFarestDropCountersEdge depths. The command registers
 * for X parallax at the midpoint of those two depths, and each sprite is registered for XY
 * parallax until DestroyObj removes it.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetKeglaBelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, 0.5f));
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj() {
            CSprite decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Kegla);

            decorationCSprite.SpriteRenderer.flipX = Random.Range(0, 2) == 0;
            decorationCSprite.transform.localScale *= Random.Range(2f, 3f);
            // Sets the angle outright rather than adding to it, so this replaces any rotation from
            // the factory.
            decorationCSprite.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-120f, 0f));
            decorationCSprite.transform.SetPosZ(Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));

            View.ParallaxController.AddObjForXYParallaxing(decorationCSprite.transform);

            return decorationCSprite;
        }

        protected override void DestroyObj(CSprite obj) {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        /// <summary>
        /// Gaps of 1.5 to 4 are wider at the low end than any other command's offset here.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(1.5f, 4f);
        protected override float TopPointOfSpawningRange => -0.18f;
        /// <summary>
        /// The bounds -0.18 and -0.227 give a band 0.047 tall.
        /// </summary>
        protected override float BotPointOfSpawningRange => -0.227f;
    }
}
