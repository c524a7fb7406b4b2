/*
 * Shared damage rule: subtract the damage from Health, mark the model changed, let the view react,
 * then apply the dead state at zero or below. Example: Health 3 and damage 5 leave -2, so the dead
 * state is applied.
 */
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy.States
{
    public abstract class EnemyState<TInput, TResult> : EnemyStateCommand<TInput, TResult> 
    {
        protected virtual void ApplyDamage(float damage)
        {
            Model.Health -= damage;
            Model.SetChanged();

            View.ApplyDamage(damage);

            if (Model.Health <= 0)
                Controller.ApplyDeadState();
        }
    }
}
