/*
 * Spawns the same BigTiles1 decoration type as the first tiles generator, placed 60% of the way
 * from the Bosses layer to GrannyKusokA. It also drifts faster (0.20) and uses a tighter offset.
 * OnAwake registers the generator with the parallax controller at that depth, and
 * OnReleaseResources removes it. Each tile gets a leftward move, a Y-only camera-mount follow and
 * X parallaxing, and DestroyObj terminates and unregisters all of them.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalBigTiles2Command : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalBigTiles2Command() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Keep this 0.60 equal to the one in InstantiateNewObj, or the generator and its tiles
			// parallax at different depths.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.60f));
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

			obj.transform.SetPosZ(GetDepth(0.60f));

			// Last argument 0.20 is twice the first tiles generator's 0.1, for this layer's drift.
			MonoCommand.ExecuteOn<MoveTargetByVectorCommand>(obj.gameObject, new[] {
				new MoveTargetByVectorCommand.ParamsClass(obj.gameObject, Vector3.left, false, 0.20f)}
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

			obj.GetComponent<MoveTargetByVectorCommand>().Terminate();
			// Both commands live as components on the tile, added by ExecuteOn when it was built.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		/// <summary>
		/// Offset ranges from 1.0 to 1.5, against 1.7 to 2.5 in the first tiles generator. The
		/// spawn range collapses to -0.01.
		/// </summary>
		protected override float NextObjXOffset => Random.Range(1.0f, 1.5f);
		protected override bool SpawnYPosByPercentagedDistance => false;
		protected override float TopPointOfSpawningRange => -0.01f;
		protected override float BotPointOfSpawningRange => -0.01f;
		protected override bool AllowToOverlayRectAreasByX => true;
		protected override Vector3 GenerationMovingVector => Vector3.right;


		private float GetDepth(float percentage)
		{
			var bossesZ = View.Depths2DContainer.Bosses.position;
			var grannyKusokAZ = View.Depths2DContainer.GrannyKusokA.position;

			// With Bosses at z=2 and GrannyKusokA at z=12, 0.60 gives 8; Lerp clamps the
			// percentage to 0..1.
			return Mathf.Lerp(bossesZ.z, grannyKusokAZ.z, percentage);
		}
	}
}
