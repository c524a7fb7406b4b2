/*
 * Spawns blurred ball decorations for the puppet boss stage, each with a random tilt, a random
 * scale and a random depth in the first half of the span between the GrannyKusokA and GrannyKusokB
 * planes. OnAwake registers the generator with the parallax controller and OnReleaseResources
 * removes it. Each sprite is added to x parallax and bound to the girl's camera mount in
 * InstantiateNewObj, and DestroyObj undoes both.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    using Components;
    using Courage.UI.Components;
    using Courage.UI.Game.Factories;
    using Courage.UI.IndependentCommands;
    using SyroLio.Core;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GeneratePuppetBossBlurryBallCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Overridden methods

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
            // The generator is registered at a quarter of the way from GrannyKusokA to
            // GrannyKusokB, the midpoint of the 0 to 0.5 range its sprites are placed in.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,GetDepth(0.25f));
        }
        
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj()
        {
            CSprite trObj = null;
            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BossBlurryBall);
            // The tilt is a random angle from -25 to 25 degrees about z. The scale is multiplied
            // in place, so a prefab scale of 1 becomes anything from 1 to 1.7.
            trObj.transform.Rotate(0, 0, Random.Range(-25f, 25f));
            trObj.transform.localScale *= Random.Range(1.0f, 1.7f);
            trObj.transform.SetPosZ(GetDepth(Random.Range(0f, 0.5f)));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	        // Terminates the follow command attached in InstantiateNewObj and removes the
	        // transform from parallax, mirroring the two registrations made there.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        protected override float NextObjXOffset => Random.Range(1.7f, 2.3f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        protected override float TopPointOfSpawningRange => 0.3f;

        protected override float BotPointOfSpawningRange => 0.0f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Interpolates z linearly from GrannyKusokA to GrannyKusokB, and Mathf.Lerp clamps
        /// percentage to 0..1. For example, A.z 2, B.z 6 and percentage 0.25 give 3.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
