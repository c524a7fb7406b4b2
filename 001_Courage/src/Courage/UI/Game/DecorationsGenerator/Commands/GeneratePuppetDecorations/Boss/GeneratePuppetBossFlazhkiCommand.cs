/*
 * Spawns flag decorations for the puppet boss stage, each at a random depth in the first half of
 * the span between GrannyKusokA and GrannyKusokB. The generator is registered for x parallax in
 * OnAwake and unregistered in OnReleaseResources. Each sprite is added to parallax and bound to
 * the girl's camera mount in InstantiateNewObj, and DestroyObj undoes both. Unlike the blurry ball
 * generator, it leaves the prefab's rotation and scale untouched.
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

    public class GeneratePuppetBossFlazhkiCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Overridden methods

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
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
            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BossFlazhki);
            // The random 0 to 0.5 picks a depth in the nearer half of the span, so with A.z 0 and
            // B.z 4 a flag lands between 0 and 2.
            trObj.transform.SetPosZ(GetDepth(Random.Range(0f, 0.5f)));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	        // Undoes the two registrations made in InstantiateNewObj, so neither the follow
	        // command nor the parallax controller keeps the removed sprite.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        /// <summary>
        /// The gap is random from 2 to 3 units, wider than the gaps of the other boss decorations
        /// in these generators.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(2f, 3f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// A top of 2.3 and a bottom of 2.15 leave a narrow band only 0.15 units tall.
        /// </summary>
        protected override float TopPointOfSpawningRange => 2.3f;

        protected override float BotPointOfSpawningRange => 2.15f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            // A percentage of 0 gives GrannyKusokA's z and 1 gives GrannyKusokB's z, with values
            // in between spread linearly.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
