/*
 * Spawns BossKachelki2 sprites for the puppet boss stage at random depths within one unit past
 * GrannyKusokB's z. It registers them for x parallax and binds them to the girl's camera mount.
 * Its GetDepth differs from the sibling generators' version, which interpolates between the two
 * GrannyKusok planes: here it runs from GrannyKusokB's z to that z plus 1. When
 * FinishCommandOnAllObjsDestroyed runs, a delayed call later fades out the rightmost remaining
 * sprite, unless the command has stopped by then.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    using Courage.UI.Components;
    using Courage.UI.Game.Factories;
    using DG.Tweening;
    using Courage.UI.IndependentCommands;
    using SyroLio.Core;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GeneratePuppetBossKachelki2Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Overridden methods

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
            // GetDepth(0) gives exactly GrannyKusokB's z, the near end of the range used for the
            // sprites.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,GetDepth(0f));
        }
        
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj()
        {
            CSprite trObj = null;
            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BossKachelki2);
            // The random value covers the whole 0 to 1 range, so with B.z 3 a sprite's z falls
            // anywhere from 3 to 4.
            trObj.transform.SetPosZ(GetDepth( Random.Range(0f,1f)));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	       // Undoes the follow command and the parallax registration added in InstantiateNewObj.
	       obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
	        base.FinishCommandOnAllObjsDestroyed();
	        
	        // DOVirtual.DelayedCall waits 25 seconds. Passing false for ignoreTimeScale makes the
	        // wait run on scaled time, so a zero Time.timeScale also holds it.
	        DOVirtual.DelayedCall(25,()=>
	        {
		        // The callback can fire after the command has stopped. The IsRunning check skips
		        // the fade in that case, and the null check covers the case where no sprite
		        // remains.
		        if (IsRunning)
		        {
			        if (MostRightActiveObj != null)
			        {
				        // Fades only the rightmost sprite's alpha to 0, over 0.4 seconds.
				        MostRightActiveObj.SpriteRenderer.DOFade(0,0.4f);
			        }
		        }
	        }, false);
        }

        protected override float NextObjXOffset => Random.Range(1.5f, 3f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// A top of 1.9 and a bottom of 1.8 give a band 0.1 units tall.
        /// </summary>
        protected override float TopPointOfSpawningRange => 1.9f;

        protected override float BotPointOfSpawningRange => 1.8f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokB.position;
		
            // With percentage 0.5 and B.z 3, this returns 3.5.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z+1, percentage);
        }

        #endregion
    }
}
