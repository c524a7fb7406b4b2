/*
 * Holds the game's shared state for the scene controller, view and state commands: the stairs
 * moving direction, the current world type and a round counter that starts at zero.
 */
using SyroLio.Core;
using UnityEngine;
using Courage.Enums.Game;
using SyroLio.UI;

namespace Courage.UI.Game
{
    public sealed class GameModel : Observable
    {
        public const int kMaxAllowedRounds = 3;

        public Vector3 MovingVector;
        public EWorldType CurrentWorldType;
        public int RoundIndex;

        public GameModel(Vector3 movingVector, EWorldType currentWorldType)
        {
            MovingVector = movingVector;
            CurrentWorldType = currentWorldType;

            RoundIndex = 0;
        }
    }
}
