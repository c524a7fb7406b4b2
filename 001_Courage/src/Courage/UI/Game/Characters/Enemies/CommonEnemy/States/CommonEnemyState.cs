/*
 * Holds the states a common enemy moves through. The attack state starts two commands through the
 * controller's overridable methods: move-to-target and attempt-to-attack. When the attempt reports
 * a true Result, it plays the attack animation and switches to the run-out state with the same
 * walking vector. The run-out state starts the move-out command and waits for any running
 * animation before walking. Both states subscribe ApplyDamage to the controller's damage event on
 * start, unsubscribe on release, and call RecoverDamage each update.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BaseEnemy.States;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Girl;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy.States
{
    public class CommonEnemyAttackState : CommonEnemyState<CommonEnemyAttackState.ParamsClass, object>
    {
        public CommonEnemyAttackState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // These controller methods are virtual, so a subclass such as Crawling1EnemyController
            // picks the concrete move and attempt commands.
            Controller.ExecuteEnemyMoveToTargetCommand(Params.WalkingVector, Params.Target);
            Controller.ExecuteEnemyAttemptingToAttackCommand().AsyncToken.AddResponder(
                new SyroLio.Core.Responder<SyroLio.Core.StateCommand>(OnEnemyAttemptingToAttacktCommandSucces));
            // Paired with the removal in OnReleaseResources; without that removal ApplyDamage
            // would keep firing after this state is gone.
            Controller.OnRecieveDamage += ApplyDamage;
            View.PlayMoveAnimation();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            Controller.OnRecieveDamage -= ApplyDamage;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Runs every frame while the state is active; in Flying1EnemyView this fades the
            // damage whiteness back down.
            View.RecoverDamage();
        }

        private void OnEnemyAttemptingToAttacktCommandSucces(SyroLio.Core.StateCommand obj)
        {
            Commands.CommonEnemyAttemptingToAttackCommand cmd = (Commands.CommonEnemyAttemptingToAttackCommand)obj;
            // Only a true Result advances the enemy; otherwise nothing happens here and the attack
            // state stays current.
            if (cmd.Result)
            {
                View.PlayAttackAnimation();
                // Reuses the same walking vector, so the enemy leaves in the direction it came
                // from.
                Controller.ApplyEnemyRunOutState(new CommonEnemyRunOutState.ParamsClass(Params.WalkingVector));
            }
        }

        public class ParamsClass
        {
            public readonly GirlController Target;
            public readonly Vector3 WalkingVector;

            public ParamsClass(GirlController target, Vector3 walkingVector)
            {
                Target = target;
                WalkingVector = walkingVector;
            }
        }
    }

    public class CommonEnemyRunOutState : CommonEnemyState<CommonEnemyRunOutState.ParamsClass, object>
    {
        public CommonEnemyRunOutState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // Unlike the attack state, the move-out command is executed directly on the state
            // machine rather than through an overridable controller method.
            Controller.StateMachine.Execute<Commands.CommonEnemyMoveOutCommand>(new Commands.CommonEnemyMoveOutCommand.ParamsClass(Params.WalkingVector));

            // If an animation is still playing, such as the attack animation just started, the
            // walk animation waits for that animation's token to complete; with no active
            // animation it starts at once.
            if (View.AnimationStateMachine.State != null)
            {
                View.AnimationStateMachine.State.AsyncToken.AddResponder(
                    new SyroLio.Core.Responder<SyroLio.Core.StateCommand>(OnSomeCurrentAnimationFinished));
            }
            else
            {
                View.PlayMoveAnimation();
            }
            Controller.OnRecieveDamage += ApplyDamage;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            Controller.OnRecieveDamage -= ApplyDamage;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            View.RecoverDamage();
        }

        private void OnSomeCurrentAnimationFinished(SyroLio.Core.StateCommand obj)
        {
            View.PlayMoveAnimation();
        }

        public class ParamsClass
        {
            public readonly Vector3 WalkingVector;

            public ParamsClass(Vector3 walkingVector)
            {
                WalkingVector = walkingVector;
            }
        }
    }

    public abstract class CommonEnemyState<TInput, TResult> : EnemyState<TInput, TResult>
    {
        protected CommonEnemyState()
        {
        }

        /// <summary>
        /// Hides the base property with a cast; the state throws if its controller is not a
        /// CommonEnemyController.
        /// </summary>
        public new CommonEnemyController Controller
        {
            get
            {
                return (CommonEnemyController)base.Controller;
            }
        }

        public CommonEnemyView View
        {
            get
            {
                return Controller.View;
            }
        }
    }
}
