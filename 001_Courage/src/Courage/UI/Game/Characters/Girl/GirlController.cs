/*
 * Central component for the girl. It holds references to her view, model, input controller and
 * trigger proxies, owns her state machine, and exposes methods that switch states or pass game
 * notifications on as events. OnAwake creates the state machine and the boss list, and Init must
 * then supply the model and input controller before commands use them. RecieveDamage does not
 * change health itself; it only raises OnRecieveDamage.
 */
using System;
using System.Collections.Generic;
using Courage.Domain.Game;
using Courage.Enums.Game;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Girl.States;
using Courage.UI.Game.InputController;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Behaviours;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl
{
    public class GirlController : MGComponent, IStateMachineContainer
    {
	    /// <summary>
	    /// A plain delegate field rather than an event; GirlDeadState invokes it with this
	    /// controller.
	    /// </summary>
	    public Action<GirlController> OnDie;

        public event Action<float, EnemyController> OnRecieveDamage;

        public event Action<BossEnemyController> OnNotifiedWithNewBossOnMap_Event;
        public event Action<EWorldType, bool> OnNotifiedWithEnteredNewWorld_Event;

        public GirlView View;

        public GirlModel Model;

        [HideInInspector]
        public GameInputController InputController;

        public Trigger2DProxy GirlTriggerProxy;
        public Trigger2DProxy DangerZoneForJumpTriggerProxy;

        /// <summary>
        /// Set through SetWalkingVector and read by the jump command for its forward drift.
        /// </summary>
        [HideInInspector]
        public Vector3 WalkingVector;

        [HideInInspector]
        public bool IsDead;
        
        [HideInInspector]
        public List<BossEnemyController> EnemyBosesInSelfScope;

        public StateMachine StateMachine { get; private set; }

        public void Next(StateCommand previousState)
        {

        }

        public GameObject GameObject
        {
            get { return this.gameObject; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            StateMachine = new StateMachine(this);

            EnemyBosesInSelfScope = new List<BossEnemyController>();
        }

        public void Init(GirlModel model, GameInputController inputCntroller)
        {
            Model = model;
            // The view receives the same model instance.
            View.Model = model;

            InputController = inputCntroller;
        }

        /// <summary>
        /// Each Apply* method returns the StateCommand from ApplyStateIfNotApplied for the named
        /// state.
        /// </summary>
        public StateCommand ApplyWalkState()
        {
            return StateMachine.ApplyStateIfNotApplied<GirlWalkOnStairsState>();
        }

        public StateCommand ApplyIdleWalkState()
        {
            return StateMachine.ApplyStateIfNotApplied<GirlIdleWalkState>();
        }

        public StateCommand ApplyGirlDeadState()
        {
            return StateMachine.ApplyStateIfNotApplied<GirlDeadState>();
        }

        public void SetWalkingVector(Vector3 walkingVector)
        {
            WalkingVector = walkingVector;
        }

        public void RecieveDamage(float damage, EnemyController initiatorEnemy)
        {
            OnRecieveDamage.SafeInvoke(damage, initiatorEnemy);
        }

        public void NotifyWithNewBossOnMap(BossEnemyController boss)
        {
            // The boss is added before the event fires, so handlers already find it in the list.
            EnemyBosesInSelfScope.Add(boss);
            OnNotifiedWithNewBossOnMap_Event.SafeInvoke(boss);
        }
        
        public void NotifyWithEnteredNewWorld(EWorldType worldType, bool isInBossState)
        {
            OnNotifiedWithEnteredNewWorld_Event.SafeInvoke(worldType, isInBossState);
        }
    }
}
