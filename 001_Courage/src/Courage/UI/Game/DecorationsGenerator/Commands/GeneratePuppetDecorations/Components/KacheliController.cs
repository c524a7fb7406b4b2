/*
 * Exposes a swing's CSprite rect area, and on OnStart passes SwingPower and the starting animation
 * speed to the Animator. The fields are applied only at OnStart, so values set later have no
 * effect.
 */
using Courage.UI.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.AnimationsBehaviours;
using SyroLio.UI;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components
{
    public class KacheliController: MGComponent, IRectAreaHandler
    {
        #region API

        public RectArea RectArea => CSprite.RectArea;

        public CSprite CSprite;
        public Animator Animator;
        /// <summary>
        /// Copied once into KacheliSwingAnimBehaviour in OnStart and not updated afterwards.
        /// </summary>
        public float SwingPower = 1f; //мощность качания
        public float AnimationSpeedOnStart = 1f; //начальная скорость анимации
        private KacheliSwingAnimBehaviour _kacheliSwingAnimBehaviour;

        #region Overrides of MGComponent

        protected override void OnStart()
        {
            base.OnStart();

            // The Animator's controller has to hold a KacheliSwingAnimBehaviour; GetBehaviour
            // returns null otherwise.
            _kacheliSwingAnimBehaviour = Animator.GetBehaviour<KacheliSwingAnimBehaviour>();

            _kacheliSwingAnimBehaviour.SwingPower = SwingPower;
            Animator.speed = AnimationSpeedOnStart;
        }

        #endregion

        #endregion
    }
}
