/*
 * Spawns stair decorations at a single height and pairs each one with a black plane. The plane is
 * stretched to the same size and placed directly below the stairs. Planes are tracked in a
 * dictionary keyed by the stairs sprite. They are created in OnObjectSpawned and handed back to
 * the factory when the base generator destroys the stairs through DestroyObj.
 */
using System.Collections.Generic;
using Courage.Enums.Game.WorldDecorations;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
    public class GameGenerateStairsCommand :
        GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Holds one plane per spawned stairs sprite. An entry exists only between spawn and
        /// destroy.
        /// </summary>
        private Dictionary<Courage.UI.Components.CSprite,
            Courage.UI.Components.CSprite> _mapSpawnedObjectToBlackPlane;

        #region Commands Logic

        protected override void OnAwake(object[] args)
        {
            // Built before base.OnAwake, so it already exists if spawning starts during the base
            // awake.
            _mapSpawnedObjectToBlackPlane = new Dictionary<Courage.UI.Components.CSprite,
                Courage.UI.Components.CSprite>();

            base.OnAwake(args);
        }

        #endregion

        #region Event Callbacks

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite stairs = Courage.UI.Game.Factories.WorldAttributesFactory.Instance
                .CreateStairsDecoration();
            stairs.transform.SetPosZ(View.Depths2DContainer.Stairs.position.z);

            return stairs;
        }

        /// <summary>
        /// Lets the base remove the stairs first, then releases the matching plane.
        /// </summary>
        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            base.DestroyObj(obj);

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
        /// Top and bottom both equal the height of the moving start point above the stairs central
        /// point, so every flight spawns at that one offset.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get
            {
                Vector3 startPointOfMoving = View.StartPointOfMovingVector.position;
                return startPointOfMoving.y - View.StairsCentralPoint.position.y;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                Vector3 startPointOfMoving = View.StartPointOfMovingVector.position;
                return startPointOfMoving.y - View.StairsCentralPoint.position.y;
            }
        }

        protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);

            CreateBlackPlane(obj);
        }

        /// <summary>
        /// Scales the plane so its world size equals that of the stairs. For example, a 1×1 plane
        /// sprite against a 4×2 stairs sprite at scale 0.5 (2×1 in world units) gets scale 2×1.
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

            // Shifted down by one stairs height so it sits right under the flight, a thousandth of
            // a unit past the stairs depth on z.
            blackPlane.transform.position = new Vector3(spawnedObj.transform.position.x,
                spawnedObj.transform.position.y - objYSize,
                View.Depths2DContainer.Stairs.position.z + 0.001f);

            // Dictionary.Add throws if the same sprite is spawned twice without being destroyed in
            // between.
            _mapSpawnedObjectToBlackPlane.Add(spawnedObj, blackPlane);
        }

        private void RemoveBlackPlaneBySpawnedObj(Courage.UI.Components.CSprite spawnedObj)
        {
            // Objects with no recorded plane are ignored.
            if (_mapSpawnedObjectToBlackPlane.ContainsKey(spawnedObj))
            {
                Courage.UI.Game.Factories.WorldAttributesFactory.Instance.RemoveDecoration(
                    _mapSpawnedObjectToBlackPlane[spawnedObj]);
                _mapSpawnedObjectToBlackPlane.Remove(spawnedObj);
            }
        }

        #endregion
    }
}
