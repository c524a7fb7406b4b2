/*
 * Base for girl states. Its damage helper subtracts from model health, marks the model changed,
 * and switches to the dead state once health is at zero or below.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Girl.States
{
    public abstract class GirlState<TInput, TResult> : GirlStateCommand<TInput, TResult>
    {
        protected GirlState()
        {
        }
        
        protected virtual void ApplyDamage(float damage, EnemyController initiatorEnemy)
        {
            Model.Health -= damage;
            Model.SetChanged();

            if (Model.Health <= 0)
            {
                Controller.ApplyGirlDeadState();
            }
        }

    }



}
