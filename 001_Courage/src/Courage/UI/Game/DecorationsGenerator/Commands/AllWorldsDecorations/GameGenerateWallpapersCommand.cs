/*
 * Fills the background with wallpaper tiles for the current world, each with a larger black plane
 * behind it. For its whole run, the command registers itself with the parallax controller for X
 * parallax at the wallpaper depth, and it unregisters on release. Every tile and plane is also
 * registered for XY parallax individually. A spawn records the tile's right edge on View, and a
 * tile leaving past the right camera edge sets the edge back to its left side. DestroyObj lets the
 * base remove the tile, then unregisters it and releases its plane.
 */
using System.Collections.Generic;
using Courage.Enums.Game.WorldDecorations;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GameGenerateWallpapersCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Holds one plane per live tile, keyed by the tile.
        /// </summary>
        private Dictionary<Courage.UI.Components.CSprite,
            Courage.UI.Components.CSprite> _mapSpawnedObjectToBlackPlane;

        #region Commands Logic

        protected override void OnAwake(object[] args)
        {
            // Created before base.OnAwake, so it exists if spawning starts there.
            _mapSpawnedObjectToBlackPlane =
                new Dictionary<Courage.UI.Components.CSprite, Courage.UI.Components.CSprite>();

            base.OnAwake(args);

            // Registered after base.OnAwake has run.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this,
                View.Depths2DContainer.Wallpapers.position.z);
        }

        /// <summary>
        /// Mirrors the registration made in OnAwake.
        /// </summary>
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion

        #region Event Callbacks

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite wallpaper = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateWallpaperDecoration(Model.CurrentWorldType);

            // A random z jitter of up to ±0.001 keeps overlapping tiles from sharing exactly the
            // same depth.
            wallpaper.transform.SetPosZ(View.Depths2DContainer.Wallpapers.position.z +
                                        UnityEngine.Random.Range(-0.001f, 0.001f));

            View.ParallaxController.AddObjForXYParallaxing(wallpaper.transform);
            return wallpaper;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
            RemoveBlackPlaneBySpawnedObj(obj);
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
        /// Equal top and bottom values place every tile at one height.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return 0.64f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 0.64f; }
        }

        protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);

            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMax;

            CreateBlackPlane(obj);
        }

        protected override void OnBeforeObjectDestroyedOutOfRightCameraEdge(Courage.UI.Components.CSprite obj)
        {
            base.OnBeforeObjectDestroyedOutOfRightCameraEdge(obj);

            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMin;
        }

        /// <summary>
        /// Makes the plane 1.2 times the tile's world width and twice its height, centred on the
        /// tile. For example, a 1×1 plane sprite against a 3×2 tile gets scale 3.6×4.
        /// </summary>
        private void CreateBlackPlane(Courage.UI.Components.CSprite spawnedObj)
        {
            Courage.UI.Components.CSprite blackPlane = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateDecoration(EWorldAttributeType.BlackPlane);

            float blackPlaneXSize;
            float blackPlaneYSize;
            blackPlaneXSize = blackPlane.SpriteRenderer.sprite.bounds.size.x;
            blackPlaneYSize = blackPlane.SpriteRenderer.sprite.bounds.size.y;

            float objXSize;
            float objYSize;
            objXSize = spawnedObj.SpriteRenderer.sprite.bounds.size.x * spawnedObj.transform.localScale.x;
            objYSize = spawnedObj.SpriteRenderer.sprite.bounds.size.y * spawnedObj.transform.localScale.y;

            blackPlane.transform.localScale = new Vector3(objXSize / blackPlaneXSize * 1.2f,
                objYSize / blackPlaneYSize * 2, blackPlane.transform.localScale.z);

            // The plane sits 0.005 further along z than the tile's own jittered depth. Because
            // tiles vary by only ±0.001, every plane ends up further along z than any tile.
            blackPlane.transform.position = new Vector3(spawnedObj.transform.position.x,
                spawnedObj.transform.position.y,
                spawnedObj.transform.position.z + 0.005f);

            // Registered with the tile's z, so the plane moves at the tile's parallax depth.
            View.ParallaxController.AddObjForXYParallaxing(blackPlane.transform, spawnedObj.transform.position.z);

            // Add throws if a tile is spawned again before it is removed.
            _mapSpawnedObjectToBlackPlane.Add(spawnedObj, blackPlane);
        }

        private void RemoveBlackPlaneBySpawnedObj(Courage.UI.Components.CSprite spawnedObj)
        {
            // Tiles without a recorded plane are ignored.
            if (_mapSpawnedObjectToBlackPlane.ContainsKey(spawnedObj))
            {
                View.ParallaxController.RemoveObjFromXYParallaxing(_mapSpawnedObjectToBlackPlane[spawnedObj].
                    transform);
                Courage.UI.Game.Factories.WorldAttributesFactory.Instance.RemoveDecoration(
                    _mapSpawnedObjectToBlackPlane[spawnedObj]);
                _mapSpawnedObjectToBlackPlane.Remove(spawnedObj);
            }
        }

        #endregion
    }
}
