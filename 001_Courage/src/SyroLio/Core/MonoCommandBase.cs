using System;
using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// A command is a component that runs from OnAwake(args) (inside ExecuteOn) through OnStart(args)
    /// (Unity Start) and OnUpdate/OnLateUpdate until FinishCommand or Terminate ends it; then its
    /// resources are released, its token fires and the component is destroyed.
    /// </summary>
    public abstract class MonoCommand : MonoScheduledBehaviour
    {
        // Handed from ExecuteOn to the Awake that AddComponent runs.
        private static object[] _pendingArgs;
        private static Action<MonoCommand> _pendingOnCreated;

        private bool _isInitialized;
        private bool _ownsGameObject;
        private object[] _args;

        public bool IsRunning { get; private set; }

        public bool FinishedWithSuccess { get; private set; }

        public static T ExecuteOn<T>(GameObject target, params object[] args) where T : MonoCommand
        {
            return (T)ExecuteOn(typeof(T), target, args, null);
        }

        /// <summary>
        /// Runs the command on a new GameObject of its own, destroyed when the command ends.
        /// </summary>
        public static T Execute<T>(params object[] args) where T : MonoCommand
        {
            return (T)ExecuteOn(typeof(T), new GameObject(typeof(T).Name), args, command => command._ownsGameObject = true);
        }

        /// <summary>
        /// onCreated runs on the new command before its OnAwake.
        /// </summary>
        internal static MonoCommand ExecuteOn(Type type, GameObject target, object[] args, Action<MonoCommand> onCreated)
        {
            args = args ?? new object[0];
            _pendingArgs = args;
            _pendingOnCreated = onCreated;
            MonoCommand command;
            try
            {
                command = (MonoCommand)target.AddComponent(type);
            }
            finally
            {
                _pendingArgs = null;
                _pendingOnCreated = null;
            }
            // Awake has not run yet when the target is inactive.
            command.Initialize(args, onCreated);
            return command;
        }

        protected override void Awake()
        {
            base.Awake();
            // A command placed in a prefab starts here with no args.
            Initialize(_pendingArgs ?? new object[0], _pendingOnCreated);
        }

        private void Initialize(object[] args, Action<MonoCommand> onCreated)
        {
            if (_isInitialized)
                return;
            _isInitialized = true;
            _pendingArgs = null;
            _pendingOnCreated = null;

            _args = args;
            IsRunning = true;
            if (onCreated != null)
                onCreated(this);
            OnAwake(args);
        }

        protected override void Start()
        {
            base.Start();
            if (IsRunning)
                OnStart(_args);
        }

        protected override void Update()
        {
            base.Update();
            if (IsRunning)
                OnUpdate();
        }

        protected virtual void LateUpdate()
        {
            if (IsRunning)
                OnLateUpdate();
        }

        protected virtual void OnAwake(object[] args)
        {
        }

        protected virtual void OnStart(object[] args)
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnLateUpdate()
        {
        }

        protected virtual void OnFinishCommand(bool success = true)
        {
        }

        /// <summary>
        /// Does nothing once the command has ended.
        /// </summary>
        protected void FinishCommand(bool success = true)
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            FinishedWithSuccess = success;

            ReleaseResources();
            OnFinishCommand(success);

            if (_ownsGameObject)
                Destroy(gameObject);
            else
                Destroy(this);
        }

        /// <summary>
        /// Ends the command from outside; by default as a failure, so only fault handlers run.
        /// </summary>
        public void Terminate(bool success = false)
        {
            FinishCommand(success);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Destroyed without finishing: the command stops without firing its token.
            IsRunning = false;
        }
    }
}
