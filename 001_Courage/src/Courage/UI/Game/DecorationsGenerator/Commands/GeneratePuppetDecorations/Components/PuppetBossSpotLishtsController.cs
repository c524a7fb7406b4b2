/*
 * Holds an inspector-assigned array of SpotLightController components and adds no behavior of its
 * own.
 */
using Courage.UI.Components;
using SyroLio.UI;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components
{
    public class PuppetBossSpotLishtsController: MGComponent
    {
        #region API

        public SpotLightController[] SpotLights;

        #endregion
    }
}
