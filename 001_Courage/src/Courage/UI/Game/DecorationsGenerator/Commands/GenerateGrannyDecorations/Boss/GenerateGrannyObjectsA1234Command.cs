/*
 * Spawns a moving row of boss-area decorations of four kinds. After each spawn it picks the kind
 * for the next object at random. Every object gets a random scale and a random depth between the
 * Bosses and GrannyKusokA depth markers, and is made to follow the girl's camera mount and to take
 * part in X parallax. Both registrations are paired: the generator itself is added to parallax in
 * OnAwake and removed in OnReleaseResources, and each object is added in InstantiateNewObj and
 * removed in DestroyObj.
 */
using SyroLio.Core;
using UnityEngine;
using SyroLio.Utils;
using UnityEngine.Events;
using Courage.UI.Components;
using Courage.UI.IndependentCommands;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.Enums.Game.WorldDecorations;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public class GenerateGrannyObjectsA1234Command : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			ObjectA1,
			ObjectA2,
            ObjectA3,
            ObjectA4,
		}

		/// <summary>
		/// Kind of the next object to build. Until OnObjectSpawned first runs it holds ObjectA1,
		/// the enum's default value.
		/// </summary>
		EObjType _generateObjType;

		public GenerateGrannyObjectsA1234Command()
		{

		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// The generator itself is parallaxed at the depth 10% of the way from the Bosses
			// marker toward the GrannyKusokA marker.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.1f));
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

        protected override CSprite InstantiateNewObj()
        {
            CSprite obj = null;

            // Each enum value maps to the world attribute type of the same name, built by the
            // shared decoration factory.
            if (_generateObjType == EObjType.ObjectA1)
            {
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.ObjectA1);
            }
            else if (_generateObjType == EObjType.ObjectA2)
            {
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.ObjectA2);
            }
            else if (_generateObjType == EObjType.ObjectA3)
            {
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.ObjectA3);
            }
            else if (_generateObjType == EObjType.ObjectA4)
            {
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.ObjectA4);
            }

            // Scale is multiplied, not set, so the prefab's own scale is kept; for example, a unit
            // scale ends between 1.0 and 1.2.
            obj.transform.localScale *= Random.Range(1.0f, 1.2f);

            // Any depth from the Bosses marker (0) to the GrannyKusokA marker (1) can be drawn, so
            // objects of one row interleave in depth.
            obj.transform.SetPosZ(GetDepth(Random.Range(0.0f, 1.0f)));

            // Attaches a command that keeps the object positioned relative to the camera mount;
            // DestroyObj terminates it again.
            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(obj.gameObject, Controller.Girl.View.CameraMount.gameObject, false, true, true) });

            View.ParallaxController.AddObjForXParallaxing(obj.transform);

            return obj;
        }

		protected override void DestroyObj(CSprite obj)
		{
			base.DestroyObj(obj);

            // Ends the follow command attached in InstantiateNewObj, so a destroyed object stops
            // tracking the camera mount.
            obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);

			// Matches the AddObjForXParallaxing call in InstantiateNewObj.
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		protected override float NextObjXOffset
		{ 
			get {
				// Horizontal gap to the next object, 1 to 2 units.
				return Random.Range(1.0f, 2.0f);
			}
		}

		protected override bool SpawnYPosByPercentagedDistance
		{
			get {
				// Turned off, so the base class does not read the top and bottom values below as a
				// percentaged distance.
				return false;
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get {
                return 0.24f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get { 
                // Together with TopPointOfSpawningRange this gives a Y band from -0.14 up to 0.24.
                return -0.14f;
			}
		}

		protected override bool AllowToOverlayRectAreasByX
		{
			get {
				// Objects may overlap along X, which the random 1–2 unit gaps and the 1.0–1.2
				// scale can cause.
				return true;
			}
		}

		protected override Vector3 GenerationMovingVector
		{
			get {
				// The row is generated toward positive X.
				return Vector3.right;
			}
		}

		/// <summary>
		/// Interpolates z between the Bosses marker (at 0) and the GrannyKusokA marker (at 1). For
		/// example, with Bosses at z 0 and GrannyKusokA at z 2, a percentage of 0.1 gives 0.2.
		/// Mathf.Lerp clamps the percentage to 0–1.
		/// </summary>
		float GetDepth(float percentage)
		{
			Vector3 topDepthPos = View.Depths2DContainer.Bosses.position;
			return Mathf.Lerp(topDepthPos.z, View.Depths2DContainer.GrannyKusokA.position.z, percentage);
		}

		protected override void OnObjectSpawned(CSprite obj)
		{
			base.OnObjectSpawned(obj);

			// The kind is re-chosen after every spawn, so it applies to the next object built, not
			// to the one passed in.
			_generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
