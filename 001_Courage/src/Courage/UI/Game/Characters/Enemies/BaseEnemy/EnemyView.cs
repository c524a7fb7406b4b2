/*
 * View side of an enemy, owning a separate state machine for animation states and the Animation
 * component they drive. Its damage and animation hooks do nothing here, and both play methods
 * return null, which EnemyDeadState treats as an animation that has already finished.
 */
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI;
using Courage.Domain.Game;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy
{
	public class EnemyView : MGComponentWithModel<EnemyModel>, IStateMachineContainer
	{
        public Animation FbxAnimation;

        public StateMachine AnimationStateMachine { get; private set; }

        protected override void OnAwake ()
        {
            base.OnAwake();

            AnimationStateMachine = new StateMachine(this);
        }

        public void Next(StateCommand previousState)
        {
            //do nothing
        }

        public GameObject GameObject { get { return gameObject; } }

        protected override void OnModelChanged (EnemyModel model)
		{
		}

        public virtual void ApplyDamage(float damage)
        {
        }

        public virtual StateCommand PlayAttackAnimation()
        {
            return null;
        }

        public virtual StateCommand PlayDeathAnimation()
        {
            return null;
        }

    }
}
