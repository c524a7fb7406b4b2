/*
 * Wraps a corner pipe sprite. Its RectArea comes from the attached CSprite, and CreateRats asks
 * the world attributes factory for hospital rat decorations at the holder's spawn points.
 */
using Courage.Enums;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Courage.Enums.Game.WorldDecorations;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components
{
    public class CornerPipeController : MGComponent, IRectAreaHandler
    {
        #region Nested types

        #endregion

        #region Fields
        #endregion
        public CSprite CSprite;
        public RatSpawnPointsHolder RatSpawnPointsHolder;
        #region Properties

        public RectArea RectArea
        {
            get { return CSprite.RectArea; }
        }

        #endregion

        #region Methodss

        public void CreateRats()
        {
            // Integer Random.Range excludes its upper bound, so this is a 50% chance, and on a hit
            // every spawn point is passed on.
            if (Random.Range(0, 2) == 0)
            {
                WorldAttributesFactory.Instance.CreateHospitalRatsDecorations(RatSpawnPointsHolder.SpawnPoints);
            }
        }

        #endregion
    }

    
}
