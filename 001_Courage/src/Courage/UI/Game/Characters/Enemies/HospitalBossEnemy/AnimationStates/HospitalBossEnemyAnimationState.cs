/*
 * Base for hospital boss animation states that exposes the view as HospitalBossEnemyView. The cast
 * throws if a state runs against another view type.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.HospitalBossEnemy.AnimationStates
{
    public abstract class HospitalBossEnemyAnimationState<TInput, TResult> : BossEnemyAnimationState<TInput, TResult>
    {
        public new HospitalBossEnemyView Controller
        {
            get { return (HospitalBossEnemyView) base.Controller; }
        }
    }
}
