/*
 * Exposes a balloon's CSprite rect area to the generators, and on OnStart passes its swing
 * strength and starting animation speed to the Animator. The fields are read only at OnStart, so
 * they must be set before it runs.
 */
using Courage.UI.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.AnimationsBehaviours;
using SyroLio.UI;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components
{
    public class BaloonController: MGComponent, IRectAreaHandler
    {
        #region API

        public RectArea RectArea => CSprite.RectArea;

        public CSprite CSprite;
        public Animator Animator;
        /// <summary>
        /// Copied once into BaloonFlyAnimBehaviour in OnStart; later changes are not forwarded.
        /// </summary>
        public float AmplitudePower = 1f; //мощность качания
        public float AnimationSpeedOnStart = 1f; //начальная скорость анимации
        private BaloonFlyAnimBehaviour _baloonFlyAnimBehaviour;

        #region Overrides of MGComponent

        protected override void OnStart()
        {
            base.OnStart();

            // The Animator's controller has to contain a BaloonFlyAnimBehaviour, otherwise
            // GetBehaviour returns null and the next line cannot set it.
            _baloonFlyAnimBehaviour = Animator.GetBehaviour<BaloonFlyAnimBehaviour>();

            _baloonFlyAnimBehaviour.AmplitudePower = AmplitudePower;
            Animator.speed = AnimationSpeedOnStart;
        }

        #endregion

        #endregion
    }
}
