/*
 * Generates HospitalKusokB sprites on the GrannyKusokB depth layer, each following the girl's
 * camera mount on Y and parallaxing on X without a move command. The generator registers with the
 * parallax controller in OnAwake and unregisters in OnReleaseResources. DestroyObj stops the
 * follow command and removes X parallaxing. After the base's all-destroyed handling, a 25-second
 * delayed call fades the right-most active sprite when the command is still running.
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

	public class GenerateHospitalKusokBCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalKusokBCommand() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// The depth given here is the GrannyKusokB z that InstantiateNewObj also sets on each
			// sprite.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokB.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			var obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.HospitalKusokB);
			obj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokB.position.z);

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

			// The follow command is the only one attached, so it is the only one terminated.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		public override void FinishCommandOnAllObjsDestroyed()
		{
			base.FinishCommandOnAllObjsDestroyed();

			// The guard matters because the callback runs 25 s later, after the command may have
			// finished or the last object gone.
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
		/// Spawn range collapses to 0.67, higher than KusokA's 0.15 and below KusokC's 1.05.
		/// </summary>
		protected override float TopPointOfSpawningRange => 0.67f;
		protected override float BotPointOfSpawningRange => 0.67f;
		protected override Vector3 GenerationMovingVector => Vector3.right;
	}
}
