/*
 * Base for animation states attached to an EnemyView, giving them that view's animation state
 * machine and Animation component.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy
{
    public abstract class EnemyAnimationState<TInput, TResult> : StateCommandWithGetComponentController<EnemyView, TInput, TResult>
    {
        public StateMachine StateMachine { get { return Controller.AnimationStateMachine; } }
        public Animation FbxAnimation { get { return Controller.FbxAnimation; } }
    }
}
