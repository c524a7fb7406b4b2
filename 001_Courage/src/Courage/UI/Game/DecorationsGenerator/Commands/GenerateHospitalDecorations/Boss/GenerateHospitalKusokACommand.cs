/*
 * Generates HospitalKusokA sprites exactly on the GrannyKusokA depth layer, with no offset to the
 * next object. Each sprite follows the girl's camera mount on Y and parallaxes on X, with no move
 * command. DestroyObj terminates the follow command and unregisters the sprite. When the base
 * reports all objects destroyed, a 25-second delayed tween fades out the right-most active sprite
 * if the command is still running.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;
	using DG.Tweening;

	public class GenerateHospitalKusokACommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalKusokACommand() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// The layer's own z is used directly, not a Lerp, and it matches the z set on every
			// sprite.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokA.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			var obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.HospitalKusokA);
			obj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokA.position.z);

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

			// Only the follow command needs terminating, because InstantiateNewObj attaches no
			// move command here.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		public override void FinishCommandOnAllObjsDestroyed()
		{
			base.FinishCommandOnAllObjsDestroyed();

			// The callback fires 25 s later. By then the command may have stopped or no object may
			// remain, which is why the guard rechecks IsRunning and MostRightActiveObj.
			DOVirtual.DelayedCall(25.0f, () =>
			{
				if (IsRunning && MostRightActiveObj != null)
				{
					// Fades alpha to 0 over 0.4 s; the sprite itself is not destroyed here.
					MostRightActiveObj.SpriteRenderer.DOFade(0, 0.4f);
				}
			});
		}

		/// <summary>
		/// Zero offset to the next object; the spawn range collapses to 0.15.
		/// </summary>
		protected override float NextObjXOffset => 0.0f;
		protected override bool SpawnYPosByPercentagedDistance => false;
		protected override float TopPointOfSpawningRange => 0.15f;
		protected override float BotPointOfSpawningRange => 0.15f;
		protected override Vector3 GenerationMovingVector => Vector3.right;
	}
}
