/*
 * Attack state during which the enemy can be hurt. OnStart subscribes the inherited ApplyDamage to
 * the controller's damage event, and OnReleaseResources removes that subscription, so this state
 * applies no damage after it is released.
 */
using SyroLio.Core;
using UnityEngine;
using SyroLio.UI.Commands;
using Courage.UI.Game.Characters.Girl;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy.States
{
    public class EnemyAttackState : EnemyState<EnemyAttackState.ParamsClass, object>
    {
        public class ParamsClass
        {
            public readonly GirlController Target;

            public ParamsClass(GirlController target)
            {
                Target = target;
            }
        }

        protected override void OnStart (object[] args)
		{
			base.OnStart (args);

            Controller.OnRecieveDamage += ApplyDamage;
        }
        protected override void OnReleaseResources ()
        {
            base.OnReleaseResources ();

            Controller.OnRecieveDamage -= ApplyDamage;
        }
	}
}
