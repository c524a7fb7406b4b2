/*
 * Spawns rope ladder decorations for the puppet boss stage at random depths in the first half of
 * the span between GrannyKusokA and GrannyKusokB. The generator registers itself for x parallax in
 * OnAwake and unregisters in OnReleaseResources. Each ladder is bound to the girl's camera mount
 * and added to parallax when created, and DestroyObj reverses both. Rotation and scale stay as the
 * prefab defines them.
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

    public class GeneratePuppetBossRopeLadderCommand : GameGenerateDecorativeCSpriteObjectsCommand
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
            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BossRopeLadder);
            // A random 0 to 0.5 keeps every ladder in the half of the span nearest GrannyKusokA.
            // For example, A.z 1 and B.z 5 give a z from 1 to 3.
            trObj.transform.SetPosZ(GetDepth(Random.Range(0f, 0.5f)));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	        // Mirrors the registrations in InstantiateNewObj. Without this, the follow command and
	        // the parallax controller would still reference the removed ladder.
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        /// <summary>
        /// The gap to the next ladder is random from 1.5 to 3 units.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(1.5f, 3f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// Top and bottom are both 1.3, so the range has zero width.
        /// </summary>
        protected override float TopPointOfSpawningRange => 1.3f;

        protected override float BotPointOfSpawningRange => 1.3f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            // A percentage of 0 gives GrannyKusokA's z and 1 gives GrannyKusokB's z.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
