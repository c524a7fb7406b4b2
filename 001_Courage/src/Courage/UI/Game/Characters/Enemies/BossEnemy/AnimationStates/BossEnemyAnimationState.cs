/*
 * Base for boss animation states whose Controller is the view cast to BossEnemyView; the cast
 * throws if the state runs on any other EnemyView type.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;
using UnityEngine;
using Courage.Domain.Game;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
    public abstract class BossEnemyAnimationState<TInput, TResult> : EnemyAnimationState<TInput, TResult>
    {
        public new BossEnemyView Controller { get { return (BossEnemyView)base.Controller; } }
    }
}
