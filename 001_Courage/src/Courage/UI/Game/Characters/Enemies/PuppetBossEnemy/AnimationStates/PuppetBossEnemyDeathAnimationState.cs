/*
 * Extends the boss death animation: after the base animation starts, it fades the strings material
 * that all puppet strings share to zero alpha over 4.5 s.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.AnimationStates
{
    public class PuppetBossEnemyDeathAnimationState : BossEnemyDeathAnimationState
    {
        public new PuppetBossEnemyView Controller
        {
            get { return (PuppetBossEnemyView) base.Controller; }
        }

        protected override void StartAnimation()
        {
            base.StartAnimation();

            Controller.StringsMaterial.DOFade(0f, 4.5f);
        }
    }
}
