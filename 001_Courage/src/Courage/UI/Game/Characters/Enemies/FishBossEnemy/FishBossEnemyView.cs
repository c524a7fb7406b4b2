/*
 * Holds the fish boss's scene references: the small-fish spawn anchor and three skull sets. Each
 * set pairs default objects with one animated object. Its attack animation is the "LaunchFish"
 * state.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy.AnimationStates;
using SyroLio.Core;
using System.Collections.Generic;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.FishBossEnemy
{
    public class FishBossEnemyView : BossEnemyView
    {
        /// <summary>
        /// Base position for spawned small fish; a random offset is added per fish.
        /// </summary>
        public Transform SmallFishSpawnPos;

        /// <summary>
        /// Hidden when weak point 0 dies, when Skull1GOAnimated is shown.
        /// </summary>
        public List<GameObject> Skull1GOsDefault;
        public GameObject Skull1GOAnimated;
        public List<GameObject> Skull2GOsDefault;
        public GameObject Skull2GOAnimated;
        public List<GameObject> Skull3GOsDefault;
        public GameObject Skull3GOAnimated;

        public FishBossEnemyView()
        {
        }

        public override StateCommand PlayAttackAnimation()
        {
            return AnimationStateMachine.ApplyState<FishBossEnemyAttackAnimationState>();
        }
    }
}
