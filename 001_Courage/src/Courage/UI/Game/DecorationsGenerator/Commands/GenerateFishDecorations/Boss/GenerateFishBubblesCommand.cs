/*
 * Spawns bubble decorations in a repeating loop while the command runs. Each pass draws a
 * lifetime, creates and places one bubble, then schedules the next pass after a random delay.
 * Every bubble is kept in _objs and added to horizontal parallax. When its animation finishes, the
 * handler takes it out of parallax and destroys it. Once FinishCommandOnAllObjsDestroyed has been
 * called, the command finishes as soon as the list empties.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using Courage.UI.Game.Factories;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Boss
{
	public class GenerateFishBubblesCommand : GameCommand<object[], object>
	{
		private System.Collections.Generic.List<FishBoubleController> _objs;
		private bool _finishCommandOnAllObjsDestroyed = false;
		private float _generatedObjLifeTime;
		
		/// <summary>
		/// Each read draws a fresh value: lifetime from 3 to 10 and the gap between spawns from 0.2
		/// to 0.5. Subclasses can override either property.
		/// </summary>
		protected virtual float GeneratedObjLifeTime => UnityEngine.Random.Range(3f, 10f);
		protected virtual float NextObjGenerationDelay => UnityEngine.Random.Range(.2f, .5f);

		public GenerateFishBubblesCommand					(){}



		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			_objs = new System.Collections.Generic.List<FishBoubleController>();
			
			LoopedGenerateAndAnimateNewObj();
		}


		private void LoopedGenerateAndAnimateNewObj()
		{
			_generatedObjLifeTime = GeneratedObjLifeTime;
			GenerateAndAnimateNewObj(_generatedObjLifeTime);
			// The last argument of DOVirtual.DelayedCall is ignoreTimeScale=false, so the delay
			// follows Time.timeScale. The loop ends once the command stops running or the finish
			// flag is set; bubbles already out keep animating.
			DOVirtual.DelayedCall(NextObjGenerationDelay, ()=>{		if (IsRunning && !_finishCommandOnAllObjsDestroyed)
																		LoopedGenerateAndAnimateNewObj();
																	}, false);
		}
		private void GenerateAndAnimateNewObj(float lifeTime)
		{
			var newObj = GetNewObj();
			_objs.Add(newObj);
			
			SetCustomObjAssembly(newObj, lifeTime);
		}
		protected virtual FishBoubleController GetNewObj()
		{
			// Integer Random.Range(0, 2) returns 0 or 1, so Bouble1 and Bouble2 are picked with
			// equal chance.
			var newObj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache
							(UnityEngine.Random.Range(0, 2) == 0 ? EWorldAttributeType.Bouble1 : EWorldAttributeType.Bouble2).GetComponent<FishBoubleController>();
			newObj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
			return newObj;
		}
		protected virtual void SetCustomObjAssembly(FishBoubleController obj, float lifeTime)
		{
			// The horizontal offset runs from three quarters of the camera width left of center to
			// half a width right. With a width of 8 that is -6 to 4. The vertical offset covers
			// the full camera height.
			obj.transform.position = (Vector3)View.MainCameraRect.center + Model.MovingVector * 1f + new Vector3(UnityEngine.Random.Range(-View.MainCameraRect.width*3f/4f * 1, View.MainCameraRect.width / 2f),
		                                                                                           				UnityEngine.Random.Range(-View.MainCameraRect.height / 2f, View.MainCameraRect.height / 2f),
		                                                                                           0f);
			obj.transform.localScale *= UnityEngine.Random.Range(.5f, 1.8f);
			obj.transform.SetPosZ(UnityEngine.Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdgeBehindStairs.position.z));
			obj.StartAnimation(	.6f,
								1f,
								15f,
								20f,
								0.05f,
								0.8f,
								3f,
								6f,
								lifeTime,
								true,
								2f,
								2f,
								0.03f,
								0.1f,
								0.3f,
								0.7f,
								0.3f,
								0.7f);
			obj.OnAnimationFinished_Event += OnObjAnimationFinished_Handler;
			
			View.ParallaxController.AddObjForXParallaxing(obj.transform);
		}
		protected virtual void OnBeforeObjDestroy(FishBoubleController obj)
		{
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}	
		private void OnObjAnimationFinished_Handler(FishBoubleController obj)
		{
			// A bubble that finishes after the command has stopped is neither removed from _objs
			// nor destroyed here.
			if(!IsRunning)
				return;

			if(obj != null)
			{
				_objs.Remove(obj);
				OnBeforeObjDestroy(obj);
				UnityEngine.Object.Destroy(obj.gameObject);
			}
				
			// Completion is checked only here, so the command finishes when the last tracked
			// bubble ends after the flag was set.
			if(_finishCommandOnAllObjsDestroyed && _objs.Count == 0)
				FinishCommand(true);
		}
		
		/// <summary>
		/// Only raises the flag: spawning stops at the next scheduled pass, and FinishCommand waits
		/// for the remaining bubbles.
		/// </summary>
		public void FinishCommandOnAllObjsDestroyed()
		{
			_finishCommandOnAllObjsDestroyed = true;
		}
	}
}
