/*
 * Spawns handrail decorations through the shared decorative-object generator. Each handrail is
 * pinned to the handrails depth and to one fixed height measured from the stairs central point.
 */
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GameGenerateHandrailsCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        private float _offsetOfDefaultObjFromStairsCentralPoint;

        #region Event Callbacks

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite handrails = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateHandrailsDecoration();
            // Records how far above the stairs central point the factory places a handrail. The
            // range getters return this value, so it stays 0 until the first handrail is created.
            _offsetOfDefaultObjFromStairsCentralPoint = handrails.transform.position.y -
                View.StairsCentralPoint.position.y;

            handrails.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z);

            return handrails;
        }

        protected override float NextObjXOffset
        {
            get { return 0f; }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }

        /// <summary>
        /// Top and bottom return the same value, so the spawning range collapses to a single
        /// offset.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return _offsetOfDefaultObjFromStairsCentralPoint; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return _offsetOfDefaultObjFromStairsCentralPoint; }
        }

        #endregion
    }
}
