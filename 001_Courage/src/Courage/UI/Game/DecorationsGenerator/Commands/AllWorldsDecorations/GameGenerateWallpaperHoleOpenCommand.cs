/*
 * Spawns the hole-opening wallpaper piece for the current world, with a black plane to its left;
 * both move under XY parallax. InstantiateNewObj asks the base to finish once its objects are
 * destroyed. OnObjectSpawned records the piece's right edge on View and adds the plane. DestroyObj
 * unregisters both from parallax, returns the plane to the factory and destroys the piece. If the
 * piece leaves past the right camera edge, the shared wallpaper edge moves back to its left side.
 */
using System.Collections.Generic;
using Courage.Enums.Game.WorldDecorations;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GameGenerateWallpaperHoleOpenCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Links each spawned piece to its black plane so both can be removed together.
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
        }

        #endregion

        #region Event Callbacks

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite wallpaper = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateBrokenWallpaperDecoration(Model.CurrentWorldType, EBrokenWallpaperType.HoleOpen);

            FinishCommandOnAllObjsDestroyed(); // Only 1 obj can be generated

            wallpaper.transform.SetPosZ(View.Depths2DContainer.Wallpapers.position.z);

            View.ParallaxController.AddObjForXYParallaxing(wallpaper.transform);
            return wallpaper;
        }

        /// <summary>
        /// Skips base.DestroyObj and destroys the GameObject directly, after the parallax entries
        /// and the plane have been released.
        /// </summary>
        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            RemoveBlackPlaneBySpawnedObj(obj);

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
        /// Equal top and bottom values place the piece at a single height.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return 0.55f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 0.55f; }
        }

        protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);

            // Lets the next wallpaper generator continue from this piece's right side.
            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMax;

            CreateBlackPlane(obj);
        }

        protected override void OnBeforeObjectDestroyedOutOfRightCameraEdge(Courage.UI.Components.CSprite obj)
        {
            base.OnBeforeObjectDestroyedOutOfRightCameraEdge(obj);

            View.LastCreatedWallpaperXEdge = obj.RectArea.WorldRect.xMin;
        }

        /// <summary>
        /// Sizes the plane to the piece's world size, then places it 0.7 of the piece's width to
        /// the left at the same height. For example, a 1×1 plane sprite against a 2×3 piece at
        /// scale 1 gets scale 2×3.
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

            blackPlane.transform.localScale = new Vector3(objXSize / blackPlaneXSize,
                objYSize / blackPlaneYSize, blackPlane.transform.localScale.z);

            // The depth is the wallpaper layer plus 0.001, not the piece's own z.
            blackPlane.transform.position = new Vector3(spawnedObj.transform.position.x - objXSize * 0.7f,
                spawnedObj.transform.position.y,
                View.Depths2DContainer.Wallpapers.position.z + 0.001f);

            // Registered with the piece's z, so the plane moves at the same parallax depth as its
            // piece.
            View.ParallaxController.AddObjForXYParallaxing(blackPlane.transform, spawnedObj.transform.position.z);

            // Add throws if the same piece is spawned again before it is removed.
            _mapSpawnedObjectToBlackPlane.Add(spawnedObj, blackPlane);
        }

        private void RemoveBlackPlaneBySpawnedObj(Courage.UI.Components.CSprite spawnedObj)
        {
            // Does nothing for a piece without a recorded plane. Otherwise it unregisters the
            // plane from parallax, then returns it to the factory.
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
