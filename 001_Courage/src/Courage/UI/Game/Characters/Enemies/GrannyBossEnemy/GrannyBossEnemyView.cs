/*
 * Holds six pairs of default and animated eye objects that GrannyBossEnemyController swaps
 * between. Gives the granny boss its own death and happy animation states, and plays a knife sound
 * during attacks. Caching switches each animated eye on and off once, after the base view's own
 * caching.
 */
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.AnimationStates;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy
{
    public class GrannyBossEnemyView : BossEnemyView
    {
        public GameObject Eye1Default;
        public GameObject Eye1Animated;

        public GameObject Eye2Default;
        public GameObject Eye2Animated;

        public GameObject Eye3Default;
        public GameObject Eye3Animated;

        public GameObject Eye4Default;
        public GameObject Eye4Animated;

        public GameObject Eye5Default;
        public GameObject Eye5Animated;

        public GameObject Eye6Default;
        public GameObject Eye6Animated;

        /// <summary>
        /// Every animated eye is inactive after this call, whatever state it was in before. The
        /// default eyes are not touched.
        /// </summary>
        public override void ShowAndHideViewsForCaching()
        {
            base.ShowAndHideViewsForCaching();

            Eye1Animated.SetActive(true);
            Eye2Animated.SetActive(true);
            Eye3Animated.SetActive(true);
            Eye4Animated.SetActive(true);
            Eye5Animated.SetActive(true);
            Eye6Animated.SetActive(true);

            Eye1Animated.SetActive(false);
            Eye2Animated.SetActive(false);
            Eye3Animated.SetActive(false);
            Eye4Animated.SetActive(false);
            Eye5Animated.SetActive(false);
            Eye6Animated.SetActive(false);
        }

        public override StateCommand PlayDeathAnimation()
        {
            return AnimationStateMachine.ApplyState<GrannyBossEnemyDeathAnimationState>();
        }

        public override StateCommand PlayHappyWhenGirlDiedAnimation()
        {
            return AnimationStateMachine.ApplyState<GrannyBossEnemyHappyWhenGirlDiedAnimationState>();
        }

        public override StateCommand PlayAttackAnimation()
        {
            // Schedules the knife sound 0.95 s after the attack starts, then plays the base attack
            // animation. The delayed call is not stored.
            DOVirtual.DelayedCall(0.95f, () =>
            {
                MonoSingleton<GlobalSoundManager>.Instance.GrannyKnifeSwipe.Play();
            });
            
            return base.PlayAttackAnimation();
        }
    }
}
