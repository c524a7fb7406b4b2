/*
 * Spawns swing decorations for the puppet boss stage as KacheliController components, taking the
 * objects from the factory's cache instead of building sprite decorations. Each swing is
 * reparented to the shared decorations container and given a random depth and swing power. It is
 * then bound to the girl's camera mount and registered for x parallax. DestroyObj undoes the
 * binding and the registration, then destroys the GameObject itself without calling the base. The
 * generator stays registered with the parallax controller from OnAwake to OnReleaseResources.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    using Components;
    using Courage.UI.Game.Commands;
    using Courage.UI.Game.Factories;
    using Courage.UI.IndependentCommands;
    using SyroLio.Core;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GeneratePuppetBossKacheli1Command : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>
    {
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,GetDepth(.25f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override KacheliController InstantiateNewObj()
        {
            var trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(Enums.Game.WorldDecorations.EWorldAttributeType.BossKacheli1).GetComponent<KacheliController>();
            // Passing true as worldPositionStays keeps the swing's world position while it moves
            // under GoDecorationsContainer.
            trObj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
            trObj.transform.SetPosZ(GetDepth(Random.Range(0f, 0.5f)));
            // SwingPower is random from 0.1 to 0.3, while AnimationSpeedOnStart is the same 0.7
            // for every swing.
            trObj.SwingPower = Random.Range(0.1f, 0.3f);
            trObj.AnimationSpeedOnStart = 0.7f;
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        

        protected override void DestroyObj(KacheliController obj)
        {
	        // The command is terminated and the parallax entry removed before Destroy. Unity runs
	        // Destroy at the end of the frame, so the object is still reachable during these
	        // calls.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
            Destroy(obj.gameObject);
        }

        /// <summary>
        /// The gap to the next swing is random from 1 to 2.1 units.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(1f, 2.1f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// Top and bottom are both 1.5, so this range has zero width.
        /// </summary>
        protected override float TopPointOfSpawningRange => 1.5f;

        protected override float BotPointOfSpawningRange => 1.5f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            // Lerp between the two plane depths, so 0.25 puts the generator a quarter of the way
            // from GrannyKusokA toward GrannyKusokB.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }
        #endregion
    }
}
