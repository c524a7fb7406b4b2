/*
 * Each LateUpdate, eases the Target transform toward the Destination plus an offset using
 * Mathf.SmoothDamp, keeping Target's z. Parameters from the first arg supply the transforms, the
 * smooth time and the offset. By default only x follows, because LockY leaves y untouched. The
 * velocity field carries SmoothDamp state from frame to frame, so it has to persist for the whole
 * life of the command.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    public sealed class SmoothFollowCommand : StateCommand
    {
        public sealed class Parameters
        {
            public Transform Target;
            public Transform Destination;
            public float SmoothTime;
            public Vector3 Offset;

            public Parameters(Transform target, Transform destination, float smoothTime = DEFAULT_SMOOTH_TIME)
            {
                this.Target = target;
                this.Destination = destination;
                this.SmoothTime = smoothTime;
            }

            public Parameters(Transform target, Transform destination, float smoothTime, Vector2 offset) :
                this(target, destination, smoothTime)
            {
                // The Vector2 offset widens to a Vector3 with z 0, and only its x and y are used.
                this.Offset = offset;
            }
        }

        private Parameters _parameters;

        [SerializeField]
        private Vector2 _offset;
        private Vector2 _velocity;

        public const float DEFAULT_SMOOTH_TIME = 0.3f;

        public bool LockY = true;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            _parameters = (Parameters)args[0];

            _offset = _parameters.Offset;
        }

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();

            // SmoothTime is roughly how long the catch-up takes; a smaller value follows more
            // tightly.
            float newX = Mathf.SmoothDamp (_parameters.Target.position.x, _parameters.Destination.position.x + _offset.x, ref _velocity.x, _parameters.SmoothTime);

            float newY = _parameters.Target.position.y;
            if (!LockY)
            {
                newY = Mathf.SmoothDamp(_parameters.Target.position.y, _parameters.Destination.position.y + _offset.y,
                    ref _velocity.y, _parameters.SmoothTime);
            }

            _parameters.Target.position = new Vector3(newX, newY, _parameters.Target.position.z);
        }
    }
}
