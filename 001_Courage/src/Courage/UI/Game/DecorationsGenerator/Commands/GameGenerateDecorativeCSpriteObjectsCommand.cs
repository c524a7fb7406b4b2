/*
 * Base for decoration generators whose objects are CSprite sprites, built on the generic generator
 * that spawns past the camera's right bound. Subclasses call its DestroyObj first, which gives the
 * sprite back to WorldAttributesFactory, and then undo their own setup.
 */
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;

namespace Courage.UI.Game.DecorationsGenerator.Commands
{
    public abstract class GameGenerateDecorativeCSpriteObjectsCommand
        : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CSprite>
    {
        /// <summary>
        /// Hands the sprite back to the factory rather than destroying the object here.
        /// </summary>
        protected override void DestroyObj(CSprite obj)
        {
            WorldAttributesFactory.Instance.RemoveDecoration(obj);
        }

        /// <summary>
        /// Redeclared with new so callers can build this class's own ParamsClass; it only forwards
        /// both arguments to the base.
        /// </summary>
        public new class ParamsClass : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CSprite>.ParamsClass
        {
            public ParamsClass(float firstSpawnPosX, bool firstSpawnWithNextObjXOffset = false)
                : base(firstSpawnPosX, firstSpawnWithNextObjXOffset)
            {
            }
        }
    }
}
