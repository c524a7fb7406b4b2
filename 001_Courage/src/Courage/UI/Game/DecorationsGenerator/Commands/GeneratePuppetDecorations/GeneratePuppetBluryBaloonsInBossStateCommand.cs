/*
 * Generates blurred boss balloons for the puppet boss stage on the GeneratePuppetBaloonsCommand
 * flow. The inherited GenerateObjType chooses between two cached balloon variants. Each balloon is
 * reparented to the decorations container and enlarged. It is placed at 80 percent of the way from
 * GrannyKusokA to GrannyKusokB, bound to the girl's camera mount and registered for x parallax.
 * DestroyObj undoes the binding and parallax entry and destroys the GameObject itself.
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

    public class GeneratePuppetBluryBaloonsInBossStateCommand : GeneratePuppetBaloonsCommand
    {
	    #region Overridden protected methods

	    protected override BaloonController InstantiateNewObj()
        {
            var trObj = InstantiateNewBaloon();
            // Passing true as worldPositionStays keeps the balloon's world position under
            // GoDecorationsContainer.
            trObj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
            // The scale is multiplied in place by a random 2 to 3.7.
            trObj.transform.localScale *= Random.Range(2f, 3.7f);
            // The depth is fixed, so with A.z 0 and B.z 10 every balloon sits at z 8.
            trObj.transform.SetPosZ(GetDepth(0.8f));
            // AmplitudePower is random from 0.2 to 0.4, smaller than for the sharp boss balloons,
            // and the start speed is 1.
            trObj.AmplitudePower = Random.Range(.2f, .4f);
            trObj.AnimationSpeedOnStart = 1f;

            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override BaloonController InstantiateNewBaloon()
        {
	        BaloonController trObj;
	        // T1 selects BlurryBossBaloon1, and every other value selects BlurryBossBaloon2.
	        if (GenerateObjType == EObjType.T1)
			    trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(Enums.Game.WorldDecorations.EWorldAttributeType.BlurryBossBaloon1).GetComponent<BaloonController>();
	        else
		        trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(Enums.Game.WorldDecorations.EWorldAttributeType.BlurryBossBaloon2).GetComponent<BaloonController>();
			
            return trObj;
        }

        protected override void DestroyObj(BaloonController obj)
        {
	        // Terminates the camera follower and leaves parallax before the deferred Destroy.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
	        Destroy(obj.gameObject);
        }

        protected override float NextObjXOffset => Random.Range(1.0f, 1.8f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        /// <summary>
        /// The band spans 2.0 to 3.6, 1.6 units tall.
        /// </summary>
        protected override float TopPointOfSpawningRange => 3.6f;

        protected override float BotPointOfSpawningRange => 2.0f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            // A percentage of 0 gives GrannyKusokA's z and 1 gives GrannyKusokB's z, interpolated
            // linearly.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
