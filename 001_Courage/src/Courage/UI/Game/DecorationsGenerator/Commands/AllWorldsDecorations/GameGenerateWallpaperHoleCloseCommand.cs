/*
 * Spawns a single hole-closing wallpaper piece for the current world and registers it for XY
 * parallax. It also keeps the shared wallpaper edge on View up to date. After the spawn it raises
 * OnWallpaperHoleCloseGenerate and tells the base to finish once all objects are gone.
 */
using System;
using Courage.Enums.Game.WorldDecorations;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GameGenerateWallpaperHoleCloseCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Raised after each spawn, once the wallpaper edge has been moved to the new piece's right
        /// side.
        /// </summary>
        public event Action OnWallpaperHoleCloseGenerate;

        #region Event Callbacks

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite wallpaper = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateBrokenWallpaperDecoration(Model.CurrentWorldType, EBrokenWallpaperType.HoleClose);

            wallpaper.transform.SetPosZ(View.Depths2DContainer.Wallpapers.position.z);

            View.ParallaxController.AddObjForXYParallaxing(wallpaper.transform);
            return wallpaper;
        }

        /// <summary>
        /// Does not call base.DestroyObj. Instead it unregisters the piece from parallax and
        /// destroys the GameObject itself.
        /// </summary>
        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            UnityEngine.Object.Destroy(obj.gameObject);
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
        /// The same value at both ends pins the piece to one height.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return 1.38f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 1.38f; }
        }

        protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);

            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMax;

            ActionUtils.SafeInvoke(OnWallpaperHoleCloseGenerate);

            // Called right after the spawn, so no further piece is made and the command ends when
            // this one is destroyed.
            FinishCommandOnAllObjsDestroyed();
        }

        protected override void OnBeforeObjectDestroyedOutOfRightCameraEdge(Courage.UI.Components.CSprite obj)
        {
            base.OnBeforeObjectDestroyedOutOfRightCameraEdge(obj);

            // When the piece leaves past the right camera edge, the shared edge falls back to the
            // piece's left side.
            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMin;
        }

        #endregion
    }
}
