using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    /// <summary>
    /// Plays a clip on a legacy Animation. A looping clip runs until terminated; a one-shot clip
    /// finishes the command with success when it stops playing.
    /// </summary>
    public class PlayAnimationCommand : StateCommand<PlayAnimationCommand.Parameters>
    {
        private const float kCrossFadeLength = 0.3f;

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            var state = Params.Animation[Params.ClipName];
            if (state != null)
                state.wrapMode = Params.Loop ? WrapMode.Loop : WrapMode.Once;

            if (Params.FadeLength > 0f)
                Params.Animation.CrossFade(Params.ClipName, Params.FadeLength);
            else
                Params.Animation.Play(Params.ClipName);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (!Params.Loop && !Params.Animation.IsPlaying(Params.ClipName))
                FinishCommand(true);
        }

        public sealed class Parameters
        {
            public readonly Animation Animation;
            public readonly string ClipName;
            public readonly float FadeLength;
            public readonly bool Loop;

            /// <summary>
            /// crossFade blends from the playing clip over 0.3 s instead of switching at once.
            /// </summary>
            public Parameters(Animation animation, string clipName, bool loop, bool crossFade = true)
                : this(animation, clipName, crossFade ? kCrossFadeLength : 0f, loop)
            {
            }

            public Parameters(Animation animation, string clipName, float fadeLength, bool loop)
            {
                Animation = animation;
                ClipName = clipName;
                FadeLength = fadeLength;
                Loop = loop;
            }
        }
    }
}
