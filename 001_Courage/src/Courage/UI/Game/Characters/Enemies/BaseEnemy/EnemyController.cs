/*
 * Enemy root component that holds the view, the model, a state machine and the rect area.
 * RecieveDamage only raises OnRecieveDamage, and whichever state has subscribed applies the
 * damage; with no subscriber, damage has no effect. The attack and dead states are applied through
 * virtual methods that subclasses may override, and the dead state raises OnDie once its animation
 * ends. Of the pool hooks, OnCreateFromPool is empty here and OnReleaseToPool notifies listeners.
 */
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI;
using System;

using Courage.Domain.Game;
using Courage.UI.Components;
using Courage.UI.Game.Characters.Enemies.BaseEnemy.States;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy
{
    /// <summary>
    /// Препядствие заключается в том что:
    /// - можно уйти с полосы
    /// - он имеет два луча (global and local poses)
    /// - он умеет атаковать
    /// - он реагирует на выстрелы
    /// 
    ///State machine state:
    /// - idle
    /// - aggression
    /// - attack
    /// - die
    /// </summary>
    public class EnemyController : MGComponent, IStateMachineContainer, IRectAreaHandler
    {
        /// <summary>
        /// A public delegate field rather than an event, so EnemyDeadState can invoke it from
        /// outside this class.
        /// </summary>
        public Action<EnemyController> OnDie;

        public event Action<float> OnRecieveDamage;
        public event Action<EnemyController> OnReleaseToPoolEvent;

        public EnemyView View;
        public EnemyModel Model;
        public StateMachine StateMachine { get; private set; }

        [SerializeField]
        private RectArea _rectArea;
        public RectArea RectArea { get { return _rectArea; } }

        public void Next(StateCommand previousState)
        {
            //do nothing
        }
        public GameObject GameObject { get { return gameObject; } }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Keeps a state machine that already exists instead of replacing it.
            if (StateMachine == null)
                StateMachine = new StateMachine(this);
        }

        public virtual void Init(EnemyModel model)
        {
            Model = model;
            View.Model = model;
        }

        public void RecieveDamage(float damage)
        {
            ActionUtils.SafeInvoke(OnRecieveDamage, damage);
        }

        public virtual StateCommand ApplyAttackState(object commandParams = null)
        {
            return StateMachine.ApplyState<EnemyAttackState>(commandParams);
        }
        public virtual StateCommand ApplyDeadState(object commandParams = null)
        {
            return StateMachine.ApplyState<EnemyDeadState>(commandParams);
        }

        public virtual void OnCreateFromPool()
        {
        }
        public virtual void OnReleaseToPool()
        {
            ActionUtils.SafeInvoke(OnReleaseToPoolEvent, this);
        }
    }
}
