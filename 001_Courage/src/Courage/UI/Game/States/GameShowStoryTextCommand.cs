/*
 * Shows a story text screen as a command. It creates the text and initialises it either by world
 * type or by the start-or-end flag. It then fades the black foreground out and reports readiness
 * through OnStoryReady_Event. On continue it raises OnFadeOutAnimationStarted_Event, fades black
 * back in, destroys the text and finishes the command.
 */
using System;
using Courage.Enums.Game;
using Courage.UI.Game.Commands;

using Courage.UI.Game.Factories;
using Courage.UI.Game.StoryTexts;
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.States
{
    public sealed class GameShowStoryTextCommand : GameCommand<GameShowStoryTextCommand.ParamsClass, object[]>
    {
        private StoryTextController _storyText;

        public Action<GameShowStoryTextCommand> OnStoryReady_Event;
        public Action<GameShowStoryTextCommand> OnFadeOutAnimationStarted_Event;

        /// <summary>
        /// Each constructor sets InitByWorldType to say which field is meaningful; the other field
        /// keeps its default.
        /// </summary>
        public class ParamsClass
        {
            public readonly EWorldType WorldType;
            public readonly bool InitByWorldType;
            public readonly bool IsBeforeFirstLevelOrOnGameEnd;

            public ParamsClass(EWorldType worldType)
            {
                InitByWorldType = true;
                WorldType = worldType;
            }

            public ParamsClass(bool isBeforeFirstLevelOrOnGameEnd)
            {
                InitByWorldType = false;
                IsBeforeFirstLevelOrOnGameEnd = isBeforeFirstLevelOrOnGameEnd;
            }
        }

        #region Overrides of BaseCommand
        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            _storyText = GenericFactory.Instance.CreateStoryText(EPrefabCreatingType.CloneFromCacheOrInstantinateNewToCacheAndCloneFromCache);
            // false keeps the prefab's local position, rotation and scale under the container
            // instead of its world placement.
            _storyText.transform.SetParent(View.GoStoryTextsContainer.transform, false);
            if (Params.InitByWorldType)
            {
                _storyText.Init(Params.WorldType);
            }
            else
            {
                _storyText.Init(Params.IsBeforeFirstLevelOrOnGameEnd);
            }

            // The screen starts fully black, and the text is revealed only as the fader hides.
            _storyText.InstantlyShowBlackForegroundFader();
            _storyText.AnimatedHideBlackForegroundFader(() =>
            {
                ActionUtils.SafeInvoke(OnStoryReady_Event, this);
            });
            _storyText.OnContinue_Event += StoryText_OnContinue_Handler;
        }

        /// <summary>
        /// Detaches first, so a second continue cannot restart the fade. The command finishes only
        /// after the black fader is fully shown and the text object is destroyed.
        /// </summary>
        private void StoryText_OnContinue_Handler(StoryTextController obj)
        {
            _storyText.OnContinue_Event -= StoryText_OnContinue_Handler;

            ActionUtils.SafeInvoke(OnFadeOutAnimationStarted_Event, this);
            _storyText.AnimatedShowBlackForegroundFader().OnComplete(() =>
            {
                Destroy(_storyText.gameObject);
                FinishCommand(true);
            });
        }
        #endregion

        /// <summary>
        /// Valid only after OnStart has created the story text. The tween is returned so callers
        /// can chain on it.
        /// </summary>
        public Tweener AnimatedShowContinueBtn()
        {
            return _storyText.AnimatedShowContinueBtn();
        }
    }
}
