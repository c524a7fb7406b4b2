/*
 * Spawns BigTiles1 decoration sprites along a row that is generated rightward. Each sprite sits at
 * a depth 30% of the way from the Bosses layer to the GrannyKusokA layer. OnAwake registers the
 * generator with the parallax controller at that depth, and OnReleaseResources unregisters it.
 * InstantiateNewObj gives each tile three things: a leftward move command, a Y-only follow of the
 * girl's camera mount, and X parallaxing. DestroyObj removes all three.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalBigTiles1Command : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalBigTiles1Command() :base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// The 0.30 here must match the 0.30 in InstantiateNewObj, so the generator and its
			// tiles parallax at the same depth.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.30f));
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			CSprite obj = null;
			obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.BigTiles1);

			obj.transform.SetPosZ(GetDepth(0.30f));

			// Slow leftward drift with a last argument of 0.1; the other tile generators use 0.20
			// and 0.05.
			MonoCommand.ExecuteOn<MoveTargetByVectorCommand>(obj.gameObject, new[] {
				new MoveTargetByVectorCommand.ParamsClass(obj.gameObject, Vector3.left, false, 0.1f)}
			);

			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new[] {
				new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
					obj.gameObject,
					Controller.Girl.View.CameraMount.gameObject,
					trackX: false,
					trackY: true)}
			);

			View.ParallaxController.AddObjForXParallaxing(obj.transform);

			return obj;
		}

		protected override void DestroyObj(CSprite obj)
		{
			base.DestroyObj(obj);

			// ExecuteOn attached both commands to this object in InstantiateNewObj, so
			// GetComponent finds them here.
			obj.GetComponent<MoveTargetByVectorCommand>().Terminate();
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		/// <summary>
		/// Drawn afresh on each read, from 1.7 to 2.5. Equal top and bottom bounds below collapse
		/// the spawn range to the single value -0.40.
		/// </summary>
		protected override float NextObjXOffset => Random.Range(1.7f, 2.5f);
		protected override bool SpawnYPosByPercentagedDistance => false;
		protected override float TopPointOfSpawningRange => -0.40f;
		protected override float BotPointOfSpawningRange => -0.40f;
		protected override bool AllowToOverlayRectAreasByX => true;
		protected override Vector3 GenerationMovingVector => Vector3.right;


		private float GetDepth(float percentage)
		{
			var bossesZ = View.Depths2DContainer.Bosses.position;
			var grannyKusokAZ = View.Depths2DContainer.GrannyKusokA.position;

			// Lerp clamps percentage to 0..1. With Bosses at z=2 and GrannyKusokA at z=12, 0.30
			// gives 5.
			return Mathf.Lerp(bossesZ.z, grannyKusokAZ.z, percentage);
		}
	}
}
