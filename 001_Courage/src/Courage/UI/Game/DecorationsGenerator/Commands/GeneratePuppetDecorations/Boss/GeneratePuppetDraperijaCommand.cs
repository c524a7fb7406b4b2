/*
 * Spawns drapery decorations for the puppet boss stage at a single fixed depth, halfway between
 * GrannyKusokA and GrannyKusokB, with no gap offset between pieces. The generator and each piece
 * are registered for x parallax, and each piece also follows the girl's camera mount.
 * OnReleaseResources and DestroyObj remove these registrations. When
 * FinishCommandOnAllObjsDestroyed runs, a delayed call fades the rightmost remaining piece unless
 * the command has stopped.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    using Courage.UI.Components;
    using Courage.UI.Game.Factories;
    using Courage.UI.IndependentCommands;
    using DG.Tweening;
    using SyroLio.Core;
    using UnityEngine;

    public class GeneratePuppetDraperijaCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Overridden methods

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
            // The generator is registered at the same 0.5 depth that every drapery piece uses.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,GetDepth(0.5f));
        }
        
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj()
        {
	        var trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.Draperija);
            // The depth is fixed, not random, so with A.z 2 and B.z 6 every piece sits at z 4.
            trObj.transform.SetPosZ(GetDepth(0.5f));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }
        
        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        // Undoes the follow command and the parallax entry added in InstantiateNewObj.
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
	        base.FinishCommandOnAllObjsDestroyed();
	        
	        // Waits 25 seconds of scaled time, because ignoreTimeScale is false, before trying the
	        // fade.
	        DOVirtual.DelayedCall(25,()=>
	        {
		        // The IsRunning and null checks skip the fade if the command has stopped or no
		        // piece remains.
		        if (IsRunning)
		        {
			        if (MostRightActiveObj != null)
			        {
				        MostRightActiveObj.SpriteRenderer.DOFade(0,0.4f);
			        }
		        }
	        }, false);
        }

        /// <summary>
        /// The offset is always zero, so this value adds no random spacing between pieces.
        /// </summary>
        protected override float NextObjXOffset => 0f;

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// Top and bottom are both 2.18, a zero-width range.
        /// </summary>
        protected override float TopPointOfSpawningRange => 2.18f;

        protected override float BotPointOfSpawningRange => 2.18f;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.GrannyKusokA.position;
		
            // With percentage 0.5, this returns the midpoint of the two plane depths.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
