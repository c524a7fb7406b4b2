/*
 * Player progress: score, death count, and per-tutorial and per-world flags for tutorial
 * completion and boss story unlock.
 */
using System.Collections.Generic;
using Courage.Enums;
using Courage.Enums.Game;
using SyroLio.Domain;

namespace Courage.Domain
{
    public sealed class PlayerDomain : DomainObject
    {
        public int Score;
        public int AmountOfDeaths;
        public Dictionary<ETutorialType, bool> MapTutorialsToCompletionStatus;
        public Dictionary<EWorldType, bool> MapBosesStoriesToUnlockStatus; 
        public PlayerDomain()
        {
            Score = 0;
            AmountOfDeaths = 0;

            MapTutorialsToCompletionStatus = new Dictionary<ETutorialType, bool>();
            // Every enum value gets a false entry up front, so indexing either map by any
            // ETutorialType or EWorldType finds a key without a prior check.
            foreach (var value in System.Enum.GetValues(typeof(ETutorialType)))
                MapTutorialsToCompletionStatus.Add((ETutorialType) value, false);
            MapBosesStoriesToUnlockStatus = new Dictionary<EWorldType, bool>();
            foreach (var value in System.Enum.GetValues(typeof(EWorldType)))
                MapBosesStoriesToUnlockStatus.Add((EWorldType)value, false);
        }
    }
}
