/*
 * Runs the girl's walk down the stairs. On entry it starts the walk animation, the move-down and
 * flashlight commands, and two jump commands for crawling enemies and boss attacks. It also
 * subscribes to damage and new-world events. Damage goes first to the boss-dodge command, which
 * can turn a boss hit into a dodge. Two self-rescheduling delayed calls play voice clips at random
 * gaps while the state runs. OnReleaseResources undoes the subscriptions, finishes both jump
 * commands and stops both voice clips.
 */
namespace Courage.UI.Game.Characters.Girl.States
{
    using Commands;
    using DG.Tweening;
    using Enemies.BossEnemy;
    using SyroLio.Core;
    using Sound.SoundManagers.GlobalSoundManager;
    using System;
    using UnityEngine;

    public class GirlWalkOnStairsState : GirlState<object[], object>
    {
        private GirlJumpOverCrawlingEnemiesCommand _jumpOverCrawlingEnemiesCommand;
        private GirlDodgeBossAttacksCommand _girlDodgeBossAttacksCommand;

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            View.PlayWalkAnimation();
            Controller.StateMachine.Execute<GirlInfiniteMoveDownOnStairsCommand>();
            // Both jump commands are kept in fields so OnReleaseResources can unsubscribe and
            // finish them. Each reports its jump end to the same handler, which resumes walking.
            _jumpOverCrawlingEnemiesCommand =
            MonoCommand.ExecuteOn<GirlJumpOverCrawlingEnemiesCommand>(gameObject);
            _jumpOverCrawlingEnemiesCommand.OnJumpAnimationFinish += OnJumpAnimationFinished;

            _girlDodgeBossAttacksCommand =
            MonoCommand.ExecuteOn<GirlDodgeBossAttacksCommand>(gameObject);
            _girlDodgeBossAttacksCommand.OnJumpAnimationFinish += OnJumpAnimationFinished;

            // Unity-destroyed bosses compare equal to null, so they are dropped before each
            // remaining boss is handed to the dodge command.
            Controller.EnemyBosesInSelfScope.RemoveAll(item => item == null);

            foreach (var bossController in Controller.EnemyBosesInSelfScope)
            {
                _girlDodgeBossAttacksCommand.SetBossToDodgeAttacks(bossController);
            }

            Controller.StateMachine.Execute<GirlShineAFlashlightByIController>();

            Controller.OnRecieveDamage += ApplyDamage;

            // The mom loop starts at once. The leave-me-alone loop starts only on a new-world
            // notification outside a boss state.
            PlayMomSoundRepeatedly();
            Controller.OnNotifiedWithEnteredNewWorld_Event += OnNotifiedWithEnteredNewWorld_Handler;

            MonoLog.Log(MonoLogChannel.Core, string.Format("GirlWalkOnStairsState"));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // These unsubscriptions mirror the ones in OnAwake, so the handlers stop firing after
            // release.
            _jumpOverCrawlingEnemiesCommand.OnJumpAnimationFinish -= OnJumpAnimationFinished;
            _girlDodgeBossAttacksCommand.OnJumpAnimationFinish -= OnJumpAnimationFinished;

            Controller.OnRecieveDamage -= ApplyDamage;
            Controller.OnNotifiedWithEnteredNewWorld_Event -= OnNotifiedWithEnteredNewWorld_Handler;

            if (_jumpOverCrawlingEnemiesCommand != null)
                _jumpOverCrawlingEnemiesCommand.FinishCommandOnJumpFinished();
            if (_girlDodgeBossAttacksCommand != null)
                _girlDodgeBossAttacksCommand.FinishCommandOnJumpFinished();

            // A pending delayed call only plays and reschedules while IsRunning holds.
            if (GlobalSoundManager.Instance.LeaveMeAlone.isPlaying)
                GlobalSoundManager.Instance.LeaveMeAlone.Stop();
            if (GlobalSoundManager.Instance.Mom.isPlaying)
                GlobalSoundManager.Instance.Mom.Stop();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Adds this frame's time to the model's life time, once per update.
            Model.TimeOfLife += Time.deltaTime;
        }

        protected override void ApplyDamage(float damage, Enemies.BaseEnemy.EnemyController initiatorEnemy)
        {
            // If the dodge command says this enemy's damage can't apply, the hit becomes a dodge:
            // no health is lost and no hit animation or scream plays.
            if (_girlDodgeBossAttacksCommand != null && !_girlDodgeBossAttacksCommand.IsCanApplyDamageForBoss(initiatorEnemy))
            {
                _girlDodgeBossAttacksCommand.DodgeAttack(initiatorEnemy);
                return;
            }

            base.ApplyDamage(damage, initiatorEnemy);
            // The hit animation plays only while health remains; when it completes, the responder
            // switches back to walking.
            if (Model.Health > 0f)
                View.PlayGetHitAnimation().AsyncToken.AddResponder(new Responder<StateCommand>(OnGetHitAnimationSucces));

            // Checking both clips keeps the screams from overlapping; a random coin flip picks
            // which one plays.
            if (!GlobalSoundManager.Instance.TraceyScreaming1.isPlaying &&
                !GlobalSoundManager.Instance.TraceyScreaming2.isPlaying)
                if (MathUtil.randomBool)
                {
                    GlobalSoundManager.Instance.TraceyScreaming1.Play();
                }
                else
                {
                    GlobalSoundManager.Instance.TraceyScreaming2.Play();
                }
        }

        private void OnGetHitAnimationSucces(StateCommand obj)
        {
            View.PlayWalkAnimation();
        }

        private void OnJumpAnimationFinished()
        {
            View.PlayWalkAnimation();
        }



        private void OnNotifiedWithEnteredNewWorld_Handler(Enums.Game.EWorldType worldType, bool isInBossState)
        {
            // Notifications that arrive while the state isn't running are ignored.
            if (!IsRunning)
            {
                return;
            }

            if (!isInBossState)
            {
                // A chain left from an earlier world is killed first, so only one timer runs.
                if (View.PlayLeaveMeAloneSoundRepeatedlyDCallTween != null)
                {
                    View.PlayLeaveMeAloneSoundRepeatedlyDCallTween.Kill();
                }
                PlayLeaveMeAloneSoundRepeatedly();
            }
            else
            {
                // In a boss state, killing the pending timer silences the leave-me-alone loop
                // until a later non-boss notification restarts it.
                if (View.PlayLeaveMeAloneSoundRepeatedlyDCallTween != null)
                {
                    View.PlayLeaveMeAloneSoundRepeatedlyDCallTween.Kill();
                }
            }

        }

        /// <summary>
        /// Schedules one play after a random 14 to 38 seconds; the callback plays the clip and
        /// schedules the next call. The tween is stored on the view so the world handler can kill
        /// it.
        /// </summary>
        private void PlayLeaveMeAloneSoundRepeatedly()
        {
            View.PlayLeaveMeAloneSoundRepeatedlyDCallTween =
               DG.Tweening.DOVirtual.DelayedCall(UnityEngine.Random.Range(14f, 38f),
               () =>
               {
                   if (IsRunning)
                   {
                       GlobalSoundManager.Instance.LeaveMeAlone.Play();
                       PlayLeaveMeAloneSoundRepeatedly();
                   }
               });
        }

        /// <summary>
        /// Same chain with 34 to 54 second gaps. Nothing here kills this tween; the chain ends at
        /// the first callback that finds IsRunning false.
        /// </summary>
        private void PlayMomSoundRepeatedly()
        {
            View.PlayMomSoundRepeatedlyDCallTween =
               DG.Tweening.DOVirtual.DelayedCall(UnityEngine.Random.Range(34f, 54f),
               () =>
               {
                   if (IsRunning)
                   {
                       GlobalSoundManager.Instance.Mom.Play();
                       PlayMomSoundRepeatedly();
                   }
               });
        }

    }

}
