/*
 * Generates large BossBaloon decorations for the puppet boss stage, reusing the
 * GeneratePuppetBaloonsCommand flow with boss-specific overrides. InstantiateNewObj gets a balloon
 * from the factory cache through the overridden InstantiateNewBaloon and reparents it to the
 * decorations container. It then enlarges the balloon and places it just off the Bosses plane,
 * before binding it to the girl's camera mount and adding it to x parallax. DestroyObj reverses
 * the binding and parallax entry and destroys the GameObject.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations
{
    using Courage.UI.Components;
    using Courage.UI.Game.Commands;
    using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
    using Courage.UI.Game.Factories;
    using Courage.UI.IndependentCommands;
    using SyroLio.Core;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GeneratePuppetBaloonsInBossStateCommand : GeneratePuppetBaloonsCommand
    {
        #region Overridden protected methods

        protected override BaloonController InstantiateNewObj()
        {
            var trObj = InstantiateNewBaloon();
            // Passing true as worldPositionStays keeps the world position when the balloon moves
            // under GoDecorationsContainer.
            trObj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
            trObj.transform.localScale *= Random.Range(2.7f, 3.7f);
            // The z is set directly, not through GetDepth, to 0.02 past the Bosses plane. With
            // Bosses.z 5 every balloon sits at 5.02.
            trObj.transform.SetPosZ( View.Depths2DContainer.Bosses.position.z + 0.02f);
            // AmplitudePower is random from 0.3 to 0.7, and every balloon starts its animation at
            // speed 1.
            trObj.AmplitudePower =  Random.Range(0.3f, 0.7f);
            trObj.AnimationSpeedOnStart =  1f;
            
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override BaloonController InstantiateNewBaloon()
        {
            return Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(Enums.Game.WorldDecorations.EWorldAttributeType.BossBaloon).GetComponent<BaloonController>();
        }

        protected override void DestroyObj(BaloonController obj)
        {
	        // The follow command and the parallax entry are removed before Destroy, which Unity
	        // performs at the end of the frame.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
	        Destroy(obj.gameObject);
        }

        protected override float NextObjXOffset => Random.Range(1.0f, 1.8f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        protected override float TopPointOfSpawningRange => 2.8f;

        /// <summary>
        /// The band spans 1.5 to 2.8, 1.3 units tall.
        /// </summary>
        protected override float BotPointOfSpawningRange => 1.5f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.Bosses.position;
		
            // Both ends of the Lerp are the same value, so any percentage returns Bosses.z plus
            // 0.02.
            return Mathf.Lerp(vecBounds.z + 0.02f, View.Depths2DContainer.Bosses.position.z + 0.02f, percentage);
        }

        #endregion
    }
}
