/*
 * Common enemy view whose animation methods do nothing and return null here; because they are
 * virtual, subclasses override them with real animations.
 */
using BlinksImageSequence;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Commands;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy
{
    public class CommonEnemyView : BaseEnemy.EnemyView
    {
        #region Class Methods

        public virtual void RecoverDamage()
        {
        }

        public override StateCommand PlayAttackAnimation()
        {
            return null;
        }

        public override StateCommand PlayDeathAnimation()
        {
            return null;
        }

        public virtual StateCommand PlayMoveAnimation()
        {
            return null;
        }

        #endregion
    }
}
