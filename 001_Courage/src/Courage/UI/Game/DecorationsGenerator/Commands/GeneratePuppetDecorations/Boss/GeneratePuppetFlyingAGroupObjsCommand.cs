/*
 * Spawns large kegla and ball decorations for the puppet boss stage that drift leftward. The kind
 * of each new object comes from _generateObjType, which OnObjectSpawned re-rolls at random. Each
 * object gets a random tilt, a random scale and a random depth between the Bosses plane and
 * GrannyKusokA. Two commands drive it: a vector mover and a follower of the girl's camera mount.
 * DestroyObj terminates both commands and removes the object from x parallax.
 */
namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    using Components;
    using Courage.UI.Components;
    using Courage.UI.Game.Factories;
    using Courage.UI.IndependentCommands;
    using SyroLio.Core;
    using SyroLio.Utils;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GeneratePuppetFlyingAGroupObjsCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
	    /// <summary>
	    /// The kind for the next instantiation. It holds the default T1 until OnObjectSpawned first
	    /// sets it.
	    /// </summary>
	    private EObjType _generateObjType;
	    
	    #region Overridden methods

	    protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
            // The generator is registered at the midpoint between the Bosses and GrannyKusokA
            // depths.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,GetDepth(0.5f));
        }
        
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj()
        {
            CSprite trObj = null;
            // T1 maps to BigKegla and T2 to BigBlueBall, and any other value, here T3, maps to
            // BigRedBall.
            if (_generateObjType == EObjType.T1)
            {
	            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BigKegla);
            }
            else if (_generateObjType == EObjType.T2)
            {
	            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BigBlueBall);
            }
            else
            {
	            trObj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BigRedBall);
            }
            // The tilt is a random angle from -25 to 25 degrees about z. The scale is multiplied
            // in place by 1.5 to 2.
            trObj.transform.Rotate(0, 0, Random.Range(-25f, 25f));
            trObj.transform.localScale *= Random.Range(1.5f, 2f);
            // The random value covers the full range, so z falls anywhere from Bosses.z to
            // GrannyKusokA.z.
            trObj.transform.SetPosZ(GetDepth(Random.Range(0f, 1f)));
            // Adds a mover along Vector3.left with a random value from 0.15 to 0.35. DestroyObj
            // terminates this mover along with the camera follower.
            trObj.gameObject.ExecuteOn<MoveTargetByVectorCommand>(new MoveTargetByVectorCommand.ParamsClass(trObj.gameObject, Vector3.left, false, Random.Range(0.15f,0.35f)));
            trObj.gameObject.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(trObj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true));
            View.ParallaxController.AddObjForXParallaxing(trObj.transform);
            return trObj;
        }
        
        
        protected override void DestroyObj(CSprite obj)
        {
	        base.DestroyObj(obj);
	        // Both commands attached in InstantiateNewObj are terminated, and then the object
	        // leaves parallax.
	        obj.GetComponent<MoveTargetByVectorCommand>().Terminate(true);
	        obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
	        View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        /// <summary>
        /// Gaps of only 0.2 to 0.7 units pack these objects closely.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(0.2f, 0.7f);

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overridden protected methods

        /// <summary>
        /// The band runs from -0.1 to 0.1, a 0.2-unit strip around zero.
        /// </summary>
        protected override float TopPointOfSpawningRange => 0.1f;

        protected override float BotPointOfSpawningRange => -0.1f;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        protected override void OnObjectSpawned(CSprite obj)
        {
	        base.OnObjectSpawned(obj);
	        // The type rolled here is read only by later calls to InstantiateNewObj. The object
	        // just spawned keeps the kind it was built with.
	        _generateObjType = EnumUtils.Random<EObjType>();
        }

        #endregion

        #region Methods

        private float GetDepth(float percentage)
        {
            var vecBounds = View.Depths2DContainer.Bosses.position;

            // Lerp from the Bosses plane toward GrannyKusokA. For example, Bosses.z 0, A.z 2 and
            // percentage 0.5 give 1.
            return Mathf.Lerp(vecBounds.z, View.Depths2DContainer.GrannyKusokA.position.z, percentage);
        }

        #endregion

        /// <summary>
        /// The three kinds InstantiateNewObj maps to factory decoration types.
        /// </summary>
        public enum EObjType
		{
			T1,
			T2,
			T3,
		}

    }
}
