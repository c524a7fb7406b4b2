/*
 * On start, plays the death animation, marks the controller dead, raises OnDie with the
 * controller, and kills either repeating sound tween that exists.
 */
using Courage.UI.Game.Characters.Girl;
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.States
{
    public class GirlDeadState : GirlState<object[], object>
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            View.PlayDeathAnimation();
            Controller.IsDead = true;

            Controller.OnDie.SafeInvoke(Controller);

            if(View.PlayLeaveMeAloneSoundRepeatedlyDCallTween != null) View.PlayLeaveMeAloneSoundRepeatedlyDCallTween.Kill();
            if(View.PlayMomSoundRepeatedlyDCallTween != null) View.PlayMomSoundRepeatedlyDCallTween.Kill();
        }
    }
}
