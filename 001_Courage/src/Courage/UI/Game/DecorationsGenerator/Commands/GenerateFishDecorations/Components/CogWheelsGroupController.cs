/*
 * Spins a group of cogwheel sprites. Each CogwheelController turns its own transform about Z every
 * frame, and CogWheelsGroupController exposes a serialized RectArea and changes the speed or
 * direction of every wheel in its list at once.
 */
using System.Collections.Generic;
using Courage.UI.Components;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components
{
    public class CogWheelsGroupController : MonoBehaviour, IRectAreaHandler
    {
        #region Nested types

        #endregion

        #region Fields

        [SerializeField]
        private RectArea _rectArea;

        #endregion

        #region Properties

        public RectArea RectArea
        {
            get { return _rectArea; }
        }

        public List<CogwheelController> Cogwheels;

        #endregion

        #region Methodss

        /// <summary>
        /// Scales each wheel's current speed, so calls compound: two calls with 2 give four times
        /// the original speed.
        /// </summary>
        public void MultiplySpeedByValue(float value)
        {
            foreach (var item in Cogwheels)
            {
                item.RotationSpeed *= value;
            }
        }

        public void InverseRotation()
        {
            foreach (var item in Cogwheels)
            {
                item.InversedDirection = !item.InversedDirection;
            }
        }

        #endregion
    }

    public class CogwheelController : MonoBehaviour
    {
        #region Nested types

        #endregion

        #region Fields

        public float RotationSpeed;
        public bool InversedDirection;

        #endregion

        #region Methodss

        public void Update()
        {
            // Transform.Rotate takes degrees, so a speed of 90 turns 1.5 degrees in a 60 fps
            // frame, and the sign flips when the direction is inverted.
            transform.Rotate(0, 0, (InversedDirection ? -1 : 1) * RotationSpeed * Time.deltaTime);
        }

        #endregion
    }
}
