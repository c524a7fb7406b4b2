/*
 * Extends the boss death animation. After the base StartAnimation, it stops the Animator on each
 * of the six animated eye objects and fades all of each eye's sprites out. It then plays the
 * "CakeScream" clip without waiting for it to complete.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using SyroLio.UI.Commands;
using UnityEngine;
using DG.Tweening;
using SyroLio.Core;
using Courage.Sound.SoundManagers.GlobalSoundManager;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.AnimationStates
{
    public class GrannyBossEnemyDeathAnimationState : BossEnemyDeathAnimationState
    {
        public GrannyBossEnemyDeathAnimationState()
        {
        }

        public new GrannyBossEnemyView Controller
        {
            get
            {
                return (GrannyBossEnemyView)base.Controller;
            }
        }

        protected override void StartAnimation()
        {
            base.StartAnimation();

            HideEye(Controller.Eye1Animated);
            HideEye(Controller.Eye2Animated);
            HideEye(Controller.Eye3Animated);
            HideEye(Controller.Eye4Animated);
            HideEye(Controller.Eye5Animated);
            HideEye(Controller.Eye6Animated);

            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "CakeScream", false, true));
        }

        private void HideEye(GameObject eyeGo)
        {
            // Each eye object needs an Animator component, because this line and the next use it
            // directly.
            Animator animator = eyeGo.GetComponent<Animator>();
            animator.Stop();
            animator.enabled = false;
            // The true argument includes inactive children, so hidden sprites are faded too.
            var spriteRenderers = eyeGo.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var spriteRenderer in spriteRenderers)
            {
                    // Each sprite waits 1 s, then fades to transparent over 1.5 s, and is fully
                    // gone 2.5 s after the death animation starts.
                    spriteRenderer.DOFade(0, 1.5F).SetDelay(1);
            }
        }
    }
}
