/*
 * Holds the starting stats for the girl and for each enemy type. Callers get the result of
 * ShallowClone rather than the stored models. The enemy table is filled in the constructor as a
 * list, which is searched by type on each request.
 */
using System.Collections.Generic;
using Courage.Domain.Game;
using Courage.Enums.Game.Characters;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using UnityEngine;
using Courage.States;

namespace Courage.Configs
{
    public sealed class CharactersStaticConfig : SyroLio.Data.Config<CharactersStaticConfig, JSonSerializationPolicy>
    {
        public const string kFileName = "CharactersStaticConfig";

        [SerializeField] private GirlModel _initialGirlModel;
        [SerializeField] private List<EnemyModel> _initialEnemiesModels;

        public GirlModel InitialGirlModel
        {
            get { return _initialGirlModel.ShallowClone<GirlModel>(); }
        }

        public CharactersStaticConfig() : base(kFileName)
        {
            _initialGirlModel = new GirlModel();

            _initialEnemiesModels = new List<EnemyModel>();

            // The arguments are type, name, max health, moving speed, damage to the girl and the
            // attack-speed range. For example, GrannyBoss starts at 60 of 60 health, with speed 0,
            // damage 1 and an attack range of 2.5 to 4.5.
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.Crawling1, "Crawling", 3, 0.5f, 1, 1, 1));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.Flying1, "Flying", 0.00001f, 0.2f, 1, 1, 1));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.GrannyBoss, "The Hag", 60, 0f, 1, 2.5f, 4.5f));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.HospitalBoss, "Harvester", 60, 0f, 1, 2.5f, 4.5f));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.FishBoss, "Floater", 60, 0f, 0f, 4.5f, 6.5f));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.SmallFish, "SmallFish", 0.80f, 0.5f, 1, 1, 1));
            _initialEnemiesModels.Add(new EnemyModel(EEnemyType.PuppetBoss, "Dolly and Knickknack", 60, 0f, 1, 2.5f, 4.5f));
        }

        public EnemyModel GetInitialEnemyModel(EEnemyType type)
        {
            // List.Find returns null when no entry has the requested type. When two entries share
            // a type, the first one in the list wins.
            return _initialEnemiesModels.Find(model => model.Type == type).ShallowClone<EnemyModel>();
        }
    }
}
