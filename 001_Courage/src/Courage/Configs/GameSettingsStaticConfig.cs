/*
 * Game tuning loaded as a JSON config. It holds random ranges for the first and the later boss
 * spawn delays, and the cyclic order in which the worlds follow each other.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using Courage.Enums.Game;
using UnityEngine;

#pragma warning disable 649

namespace Courage.Configs
{
    public sealed class GameSettingsStaticConfig :
        SyroLio.Data.Config<GameSettingsStaticConfig, JSonSerializationPolicy>
    {
        public const string kFileName = "GameSettingsStaticConfig";

        public float BossFirstSpawningDelayRandFrom;

        public float BossFirstSpawningDelayRandTo;

        public float BossSubsequentSpawningDelayRandFrom;

        public float BossSubsequentSpawningDelayRandTo;

        public List<EWorldType> WorldsOrderList;

        /// <summary>
        /// Each read draws a new value. With the defaults it falls between 20 and 30 seconds, and
        /// the subsequent delay falls between 40 and 50.
        /// </summary>
        public float BossFirstSpawningDelay
        {
            get { return Random.Range(BossFirstSpawningDelayRandFrom, BossFirstSpawningDelayRandTo); }
        }

        public float BossSubsequentSpawningDelay
        {
            get { return Random.Range(BossSubsequentSpawningDelayRandFrom, BossSubsequentSpawningDelayRandTo); }
        }

        public GameSettingsStaticConfig() : base(kFileName)
        {
            BossFirstSpawningDelayRandFrom = 20;
            BossFirstSpawningDelayRandTo = 30;

            BossSubsequentSpawningDelayRandFrom = 40;
            BossSubsequentSpawningDelayRandTo = 50;

            WorldsOrderList = new List<EWorldType>
            {
                EWorldType.Granny,
                EWorldType.Fish,
                EWorldType.Puppet,
                EWorldType.Hospital,
            };
        }

        /// <summary>
        /// Wraps around at the end. In the default order Hospital is last and is followed by
        /// Granny. A type absent from the list gets IndexOf -1 and so returns the first entry.
        /// </summary>
        public EWorldType GetNextWorldType(EWorldType currentWorldType)
        {
            return IsWorldTypeLast(currentWorldType)
                ? WorldsOrderList[0]
                : WorldsOrderList[WorldsOrderList.IndexOf(currentWorldType) + 1];
        }

        /// <summary>
        /// An empty list makes this true for every type, and GetNextWorldType then indexes [0] and
        /// throws.
        /// </summary>
        public bool IsWorldTypeLast(EWorldType worldType)
        {
            return WorldsOrderList.IndexOf(worldType) == (WorldsOrderList.Count - 1);
        }
    }
}
