/*
 * Base class for fog generators. OnAwake starts a loop: it reads a lifetime, builds a fog sprite
 * from the factory with alpha 0, and hands it to the subclass to place and animate. It then
 * schedules the next pass with a DOTween delayed call. The loop stops once the command is no
 * longer running or FinishCommandOnAllObjsDestroyed has been called. After that the command
 * finishes when the last tracked fog reports its life finished through OnTumanLifeFinished.
 */
using System.Collections.Generic;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Components;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public abstract class GenerateTumanCommand : GameCommand<object[], object>
	{
		/// <summary>
		/// Fog sprites still alive; added on spawn and removed in OnTumanLifeFinished.
		/// </summary>
		List<CSprite> _tumanObjs;
		/// <summary>
		/// Set by FinishCommandOnAllObjsDestroyed; it stops the spawn loop and allows the command
		/// to finish once the list empties.
		/// </summary>
		bool _finishCommandOnAllObjsDestroyed;
		/// <summary>
		/// Lifetime of the most recent fog, kept so NextTumanGenerationDelay can derive the spacing
		/// from it.
		/// </summary>
		float _generatedTumanLifeTime;

        protected abstract float GeneratedTumanLifeTime { get; }

		protected virtual float NextTumanGenerationDelay
		{ 
			get {
				// Starts the next fog 3 seconds before the current one ends, so consecutive fogs
				// overlap; for example, a lifetime of 10 gives a delay of 7.
				return _generatedTumanLifeTime - 3.0f;
			}
		}
		protected abstract void SetCustomTumanObjAssembly(CSprite obj, float lifeTime);

		protected GenerateTumanCommand()
        {
        }

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			_tumanObjs = new List<CSprite>();

			// The list must exist before the first fog is added, so it is created here ahead of
			// the loop.
			LoopedGenerateAndAnimateNewTumanObj();
		}

		void LoopedGenerateAndAnimateNewTumanObj()
		{
			// Stored before spawning so the default NextTumanGenerationDelay, read a few lines
			// later, sees this fog's lifetime.
			_generatedTumanLifeTime = GeneratedTumanLifeTime;
			GenerateAndAnimateNewTumanObj(_generatedTumanLifeTime);

			// The last argument false leaves DOTween's timescale in effect, so the delay scales
			// with game time.
			DOVirtual.DelayedCall(NextTumanGenerationDelay, () => {
				// The check runs when the delay fires, so finishing or stopping the command in the
				// meantime ends the loop without cancelling the tween.
				if (IsRunning && !_finishCommandOnAllObjsDestroyed)
				{
					LoopedGenerateAndAnimateNewTumanObj();
				}
			}, false);
		}

		void GenerateAndAnimateNewTumanObj(float lifeTime)
		{
			CSprite obj = GetNewTumanCSpriteObj();

			_tumanObjs.Add(obj);

			// Every fog begins fully transparent; the subclass's behaviour command is left to
			// bring it in.
			obj.SpriteRenderer.color = obj.SpriteRenderer.color.GetColorWith_SetA(0.0f);

			SetCustomTumanObjAssembly(obj, lifeTime);
		}

		protected virtual CSprite GetNewTumanCSpriteObj()
		{
			return WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyTuman);
		}

		protected virtual void OnBeforeObjDestroy(CSprite obj)
		{
		}

		protected void OnTumanLifeFinished(StateCommand obj)
		{
			// Not every fog variant attaches a follow command, hence the null check.
			var followCommand = obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>();

			if (followCommand != null)
			{
				followCommand.Terminate(true);
			}

            var spr = obj.GetComponent<CSprite>();

            if (spr != null)
            {
                // Removed from the list before destruction, so the count checked below already
                // excludes this fog.
                _tumanObjs.Remove(spr);

                // Subclass hook runs while the sprite still exists, before the factory takes it
                // back.
                OnBeforeObjDestroy(spr);
                WorldAttributesFactory.Instance.RemoveDecoration(spr);
            }

			// Finishing needs both the request and an empty list; while the request is absent,
			// fogs keep being removed without the command finishing.
			if (_finishCommandOnAllObjsDestroyed && _tumanObjs.Count == 0)
			{
				FinishCommand(true);
			}
		}

		public void FinishCommandOnAllObjsDestroyed()
		{
			// Only sets the flag; any pending delayed call sees it and stops spawning, and the
			// command ends when the remaining fogs finish.
			_finishCommandOnAllObjsDestroyed = true;
		}
    }
}
