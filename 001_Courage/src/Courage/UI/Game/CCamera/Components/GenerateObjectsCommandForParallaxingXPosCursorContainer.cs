/*
 * Pairs a command's X creation cursor with a parallax scale. Each time the camera moves,
 * ParallaxController adds the camera's X movement times this scale and ParallaxPower to the
 * cursor.
 */
using Courage.UI.Game.Commands;
using UnityEngine;

namespace Courage.UI.Game.CCamera.Components
{
    public class GenerateObjectsCommandForParallaxingXPosCursorContainer
    {
        public readonly ICreatorByXPosCursorCommand commandForParallaxingCursor;

        public float ParallaxingScale;

        public GenerateObjectsCommandForParallaxingXPosCursorContainer(ICreatorByXPosCursorCommand commandForParallaxingCursor, float parallaxingScale)
        {
            this.commandForParallaxingCursor = commandForParallaxingCursor;
            ParallaxingScale = parallaxingScale;
        }
    }
}
