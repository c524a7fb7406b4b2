/*
 * Generates HospitalKusokC sprites on the GrannyKusokC depth layer, with no offset to the next
 * object and no move command. Each sprite follows the girl's camera mount vertically and is moved
 * on X by the parallax controller. OnAwake and OnReleaseResources register and unregister the
 * generator itself. After all objects are reported destroyed, a delayed call fades the right-most
 * active sprite 25 s later if the command is still running.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using DG.Tweening;
	using UnityEngine;

	public class GenerateHospitalKusokCCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalKusokCCommand() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Registered at GrannyKusokC z, the same value each sprite gets in InstantiateNewObj.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokC.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			var obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.HospitalKusokC);
			obj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokC.position.z);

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

			// Follow command was attached by ExecuteOn in InstantiateNewObj, so GetComponent finds
			// it on the sprite.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		public override void FinishCommandOnAllObjsDestroyed()
		{
			base.FinishCommandOnAllObjsDestroyed();

			// IsRunning and MostRightActiveObj are checked inside the callback, since either can
			// change during the 25 s delay.
			DOVirtual.DelayedCall(25.0f, () =>
			{
				if (IsRunning && MostRightActiveObj != null)
				{
					MostRightActiveObj.SpriteRenderer.DOFade(0, 0.4f);
				}
			});
		}

		protected override float NextObjXOffset => 0.0f;
		protected override bool SpawnYPosByPercentagedDistance => false;
		/// <summary>
		/// Both bounds are 1.05, the highest of the three Kusok generators.
		/// </summary>
		protected override float TopPointOfSpawningRange => 1.05f;
		protected override float BotPointOfSpawningRange => 1.05f;
		protected override Vector3 GenerationMovingVector => Vector3.right;
	}
}
