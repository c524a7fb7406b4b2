/*
 * Spawns boss-area picture decorations that move on their own. Each picture gets a random type,
 * tilt, scale and depth. It also gets a command moving it along Vector3.left and a command tying
 * its position to the girl's camera mount. OnObjectSpawned picks the type used by the following
 * InstantiateNewObj call. DestroyObj ends both attached commands and drops the picture from X
 * parallaxing. Every depth comes from GetDepth, a blend between the Bosses and GrannyKusokA
 * layers.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalXBPicturesCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
			T3,
			T4,
			T5,
		}


		/// <summary>
		/// Read by InstantiateNewObj and rerolled in OnObjectSpawned. It holds T1, the enum
		/// default, until the first reroll.
		/// </summary>
		private EObjType _generateObjType;


		public GenerateHospitalXBPicturesCommand() :
			base()
		{
		}

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// Registers the command for X parallaxing at 45% of the way from the Bosses depth to
			// the GrannyKusokA depth. OnReleaseResources removes it again.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, this.GetDepth(0.45f));
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite picture = null;

			if(this._generateObjType == EObjType.T1)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XBPicture1);
			else if(this._generateObjType == EObjType.T2)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XBPicture2);
			else if(this._generateObjType == EObjType.T3)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XBPicture3);
			else if(this._generateObjType == EObjType.T4)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XBPicture4);
			else if(this._generateObjType == EObjType.T5)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XBPicture5);

			// Tilt is up to 25 degrees either way around Z, and scale becomes 85% to 110% of the
			// created sprite's scale.
			picture.transform.Rotate(0.0f, 0.0f, Random.Range(-25.0f, 25.0f));
			picture.transform.localScale *= Random.Range(0.85f, 1.1f);
			// Each picture lands between 30% and 60% of the way between the two layers, around the
			// 45% used for the command's own registration.
			MGTransformUtils.SetPosZ(picture.transform, this.GetDepth(Random.Range(0.3f, 0.6f)));

			// Attaches a command to the picture itself that moves it along Vector3.left, with a
			// random last argument from 0.3 to 0.9 chosen per picture.
			MonoCommand.ExecuteOn<MoveTargetByVectorCommand>(picture.gameObject, new MoveTargetByVectorCommand.ParamsClass(
				picture.gameObject,
				Vector3.left,
				false,
				Random.Range(0.3f, 0.9f)
			));

			// Ties the picture's position to the girl's camera mount. DestroyObj looks up this
			// component and the one above by type, so both must stay on the picture.
			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(picture.gameObject, new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
				picture.gameObject,
				Controller.Girl.View.CameraMount.gameObject,
				false,
				true,
				true
			));

			// Registered only for X parallaxing, matching the X-only registration of the command
			// in OnAwake.
			View.ParallaxController.AddObjForXParallaxing(picture.transform);

			return picture;
		}

		protected override void DestroyObj(Components.CSprite obj)
		{
			base.DestroyObj(obj);

			// Expects obj to come from InstantiateNewObj: if either command component is absent,
			// GetComponent returns null and Terminate would throw.
			obj.GetComponent<MoveTargetByVectorCommand>().Terminate(true);
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		protected override float NextObjXOffset
		{
			get
			{
				return Random.Range(0.05f, 0.4f);
			}
		}

		protected override bool SpawnYPosByPercentagedDistance
		{
			get
			{
				return false;
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				return 0.1f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.4f;
			}
		}
		protected override bool AllowToOverlayRectAreasByX
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Generation advances along Vector3.right, while each picture moves itself along
		/// Vector3.left.
		/// </summary>
		protected override Vector3 GenerationMovingVector
		{
			get
			{
				return Vector3.right;
			}
		}


		protected override void OnObjectSpawned(Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			this._generateObjType = EnumUtils.Random<EObjType>();
		}

		/// <summary>
		/// Blends z from the Bosses layer toward the GrannyKusokA layer, and Mathf.Lerp clamps
		/// percentage to 0–1. With Bosses at z 10 and GrannyKusokA at z 20, a percentage of 0.45
		/// gives 14.5.
		/// </summary>
		private float GetDepth(float percentage)
		{
			Vector3 bossesPos = View.Depths2DContainer.Bosses.position;

			return Mathf.Lerp(bossesPos.z, View.Depths2DContainer.GrannyKusokA.position.z, percentage);
		}
	}
}
