/*
 * Builds and keeps the scene objects for the girl and every enemy, under a "Characters" root that
 * the constructor creates. CreateResourcesCacheForWorldType must run first. It records the prefab
 * paths and gives each common enemy an inactive template and a pool. It also loads one inactive
 * boss instance for the given world and a weak point template. CreateEnemy and RemoveEnemy then
 * move common enemies in and out of their per-type pools, while CreateBoss and CreateWakePoint
 * clone the cached inactive instances and RemoveBoss destroys the clone. The four maps are keyed
 * by EEnemyType and are created lazily on first use.
 */
using System;
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.GrannyBossEnemy;
using Courage.UI.Game.Characters.Enemies.HospitalBossEnemy;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy;
using Courage.UI.Game.Characters.Enemies.PuppetBossEnemy;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using Courage.UI.Game.Components;

namespace Courage.UI.Game.Factories
{
    public class CharactersFactory : SyroLio.Core.Singleton<CharactersFactory> 
    {
        #region Fields & Properties

        /// <summary>
        /// Names of the containers built in the constructor, nested as Characters holding
        /// EnemiesContainer and Pools, and Pools holding DefaultEnemiesContainer and
        /// CachedEnemiesContainer.
        /// </summary>
        public const string kGoParentContainerName = "Characters";
        public const string kGoEnemiesContainerName = "EnemiesContainer";
        public const string kGoPoolsContainerName = "Pools";
        public const string kGoDefaultEnemiesContainerName = "DefaultEnemiesContainer";
        public const string kGoCachedEnemiesContainerName = "CachedEnemiesContainer";
        private const string kGirlPrefabFilePath = "Characters/Girl";

        public UnityEngine.GameObject GoParentContainer { get; private set; }
        public UnityEngine.GameObject GoEnemiesContainer { get; private set; }
        public UnityEngine.GameObject GoPoolsContainer { get; private set; }
        public UnityEngine.GameObject GoDefaultEnemiesContainer { get; private set; }
        public UnityEngine.GameObject GoCachedEnemiesContainer { get; private set; }
        public System.Collections.Generic.Dictionary<EEnemyType, string> MapEnemyTypeToPrefabFilePath { get; private set; }
        /// <summary>
        /// One inactive instance per common enemy type, kept under DefaultEnemiesContainer;
        /// CreateEnemy copies its position, scale and rotation onto each enemy it takes from the
        /// pool.
        /// </summary>
        public System.Collections.Generic.Dictionary<EEnemyType, EnemyController> MapEnemyTypeToDefaultEnemy { get; private set; }
        public System.Collections.Generic.Dictionary<EEnemyType, SyroLio.Core.PoolOfMonoBehaviours<EnemyController>> MapEnemyTypeToEnemiesPool { get; private set; }
        /// <summary>
        /// One inactive, pre-warmed instance per boss type, filled only by CacheBoss and cloned by
        /// CreateBoss.
        /// </summary>
        public System.Collections.Generic.Dictionary<EEnemyType, UnityEngine.GameObject> MapEnemyTypeToCachedGo { get; private set; }

        public Components.Depths2DContainer Depths2DContainer;

        #endregion
        #region Singleton Methods & Initialization

        public CharactersFactory()
        {
            // Each SetParent below passes true, so every container keeps its world transform when
            // nested; GoParentContainer itself is given no parent here.
            GoParentContainer = SyroLio.Core.GameObjectUtils.CreateGo(kGoParentContainerName);
            GoEnemiesContainer = SyroLio.Core.GameObjectUtils.CreateGo(kGoEnemiesContainerName);
            GoEnemiesContainer.transform.SetParent(
                this.GoParentContainer.transform
                , true);

            GoPoolsContainer = SyroLio.Core.GameObjectUtils.CreateGo(kGoPoolsContainerName);
            GoPoolsContainer.transform.SetParent(
                this.GoParentContainer.transform
                , true);

            GoDefaultEnemiesContainer = SyroLio.Core.GameObjectUtils.CreateGo(kGoDefaultEnemiesContainerName);
            GoDefaultEnemiesContainer.transform.SetParent(
                this.GoPoolsContainer.transform
                , true);

            GoCachedEnemiesContainer = SyroLio.Core.GameObjectUtils.CreateGo(kGoCachedEnemiesContainerName);
            GoCachedEnemiesContainer.transform.SetParent(
                this.GoPoolsContainer.transform
                , true);
        }

        #endregion
        #region Public - Object Creation And Destroying

        #region Enemies

        /// <summary>
        /// Sets up what CreateEnemy and RemoveEnemy need for one common enemy type: the prefab
        /// path, an inactive template instance and a pool. The template and pool steps are skipped
        /// when the type already has one, but RegisterEnemyPrefab runs first and uses
        /// Dictionary.Add, which throws on a type that is already registered.
        /// </summary>
        private void InitAndRegisterDefaultEnemy(EEnemyType type, string prefabFilePath)
        {
            RegisterEnemyPrefab(type, prefabFilePath);

            if (MapEnemyTypeToDefaultEnemy == null)
            {
                MapEnemyTypeToDefaultEnemy = new System.Collections.Generic.Dictionary<EEnemyType, EnemyController>();
            }
            if (!MapEnemyTypeToDefaultEnemy.ContainsKey(type))
            {
                EnemyController defaultEnemy = null;
                defaultEnemy = SyroLio.UI.PrefabFactory.CreateInstance<EnemyController>(
                    MapEnemyTypeToPrefabFilePath[type]);
                defaultEnemy.transform.SetParent(this.GoDefaultEnemiesContainer.transform
                    , true);
                // Kept inactive because it is read only as a transform source for pooled copies.
                defaultEnemy.gameObject.SetActive(false);
                MapEnemyTypeToDefaultEnemy.Add(type, defaultEnemy);
            }

            if (MapEnemyTypeToEnemiesPool == null)
            {
                MapEnemyTypeToEnemiesPool = new System.Collections.Generic.Dictionary<EEnemyType, SyroLio.Core.PoolOfMonoBehaviours<EnemyController>>();
            }
            if (!MapEnemyTypeToEnemiesPool.ContainsKey(type))
            {
                SyroLio.Core.PoolOfMonoBehaviours<EnemyController> enemyPool = new SyroLio.Core.PoolOfMonoBehaviours<EnemyController>();
                // The pool is built from the same prefab path and named from the enum value's
                // name, e.g. Crawling1 gives "Crawling1Enemies".
                enemyPool.InitializePoolOfMonoBehaviours(7, string.Format("{0}Enemies", type), MapEnemyTypeToPrefabFilePath[type]);
                enemyPool.Container.SetParent(this.GoPoolsContainer.transform
                    , true);
                MapEnemyTypeToEnemiesPool.Add(type, enemyPool);
            }
        }

        private void RegisterEnemyPrefab(EEnemyType type, string prefabFilePath)
        {
            if (MapEnemyTypeToPrefabFilePath == null)
            {
                MapEnemyTypeToPrefabFilePath = new System.Collections.Generic.Dictionary<EEnemyType, string>();
            }
            // Dictionary.Add throws ArgumentException if the type is already present, so each type
            // can be registered only once per factory instance.
            MapEnemyTypeToPrefabFilePath.Add(type, prefabFilePath);
        }

        /// <summary>
        /// Must be called before any CreateEnemy or CreateBoss call. Each call registers all seven
        /// prefab paths through RegisterEnemyPrefab, so it can succeed only once per factory
        /// instance.
        /// </summary>
        public void CreateResourcesCacheForWorldType(Courage.Enums.Game.EWorldType worldType)
        {
            // Common
            InitAndRegisterDefaultEnemy(EEnemyType.Crawling1, "Characters/Enemies/Common/Crawling1");
            InitAndRegisterDefaultEnemy(EEnemyType.Flying1, "Characters/Enemies/Common/Flying1");
            InitAndRegisterDefaultEnemy(EEnemyType.SmallFish, "Characters/Enemies/Common/SmallFish");

            // Bosses
            RegisterEnemyPrefab(EEnemyType.GrannyBoss, "Characters/Enemies/Bosses/GrannyBoss/GrannyBoss");
            RegisterEnemyPrefab(EEnemyType.HospitalBoss, "Characters/Enemies/Bosses/HospitalBoss/HospitalBoss");
            RegisterEnemyPrefab(EEnemyType.FishBoss, "Characters/Enemies/Bosses/FishBoss/FishBoss");
            RegisterEnemyPrefab(EEnemyType.PuppetBoss, "Characters/Enemies/Bosses/PuppetBoss/PuppetBoss");
            CacheWakePoint();

            // The boss paths are registered above, before this switch, because the boss caching
            // methods look them up. Only the current world's boss gets an instance, so CreateBoss
            // works only for that type, and any other world type caches no boss at all.
            switch (worldType)
            {
                case Courage.Enums.Game.EWorldType.Granny:
                    CacheGrannyBoss();
                    break;
                case Courage.Enums.Game.EWorldType.Hospital:
                    CacheHospitalBoss();
                    break;
                case Courage.Enums.Game.EWorldType.Fish:
                    CacheFishBoss();
                    break;
                case Courage.Enums.Game.EWorldType.Puppet:
                    CachePuppetBoss();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads a new girl from kGirlPrefabFilePath on every call, with no caching, and places it
        /// under the Characters root.
        /// </summary>
        public GirlController CreateGirl()
        {
            GirlController girlController = SyroLio.UI.PrefabFactory.CreateInstance<GirlController>(kGirlPrefabFilePath);
            girlController.transform.SetParent(
                this.GoParentContainer.transform
                , true);

            return girlController;
        }

        /// <summary>
        /// Works only for the three types set up through InitAndRegisterDefaultEnemy; for a boss
        /// type there is no template or pool, and the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public EnemyController CreateEnemy(
            EEnemyType type)
        {
            var defEnemy = MapEnemyTypeToDefaultEnemy[type];
            var enemy = MapEnemyTypeToEnemiesPool[type].Create();
            // Position and rotation are world values copied from the template, while localScale is
            // local. The SetParent call with true then keeps that world position and rotation when
            // the enemy moves under EnemiesContainer.
            enemy.transform.position = defEnemy.transform.position;
            enemy.transform.localScale = defEnemy.transform.localScale;
            enemy.transform.rotation = defEnemy.transform.rotation;
            enemy.transform.SetParent(
                this.GoEnemiesContainer.transform
                , true);
            enemy.OnCreateFromPool();

            return enemy;
        }

        /// <summary>
        /// Reverse of CreateEnemy: stops any running behaviour and animation state, lets the enemy
        /// reset itself, then returns it to the pool chosen by obj.Model.Type, which has to be the
        /// type it was created with.
        /// </summary>
        public void RemoveEnemy(EnemyController obj)
        {
            // Either state may be null, so Terminate is called only on a state that exists.
            if (obj.StateMachine.State != null)
            {
                obj.StateMachine.State.Terminate(false);
            }
            if (obj.View.AnimationStateMachine.State != null)
            {
                obj.View.AnimationStateMachine.State.Terminate(false);
            }

            obj.OnReleaseToPool();

            MapEnemyTypeToEnemiesPool[obj.Model.Type].Release(obj);
        }

        /// <summary>
        /// Makes sure the Granny boss instance exists, then briefly activates it to play and stop
        /// its Idle animation and run ShowAndHideViewsForCaching. It leaves the instance inactive
        /// again; the other three boss caching methods repeat this with their own controller type.
        /// </summary>
        private UnityEngine.GameObject CacheGrannyBoss()
        {
            CacheBoss(EEnemyType.GrannyBoss);

            // The instance is active only around the animation and view calls, so the cached copy
            // is left hidden afterwards.
            MapEnemyTypeToCachedGo[EEnemyType.GrannyBoss].SetActive(true);
            var bossEnemyController = MapEnemyTypeToCachedGo[EEnemyType.GrannyBoss].GetComponent<GrannyBossEnemyController>();
            bossEnemyController.View.FbxAnimation.Play("Idle");
            bossEnemyController.View.FbxAnimation.Stop();
            bossEnemyController.View.ShowAndHideViewsForCaching();
            MapEnemyTypeToCachedGo[EEnemyType.GrannyBoss].SetActive(false);

            return bossEnemyController.gameObject;
        }

        private UnityEngine.GameObject CacheHospitalBoss()
        {
            CacheBoss(EEnemyType.HospitalBoss);

            MapEnemyTypeToCachedGo[EEnemyType.HospitalBoss].SetActive(true);
            var bossEnemyController = MapEnemyTypeToCachedGo[EEnemyType.HospitalBoss].GetComponent<HospitalBossEnemyController>();
            bossEnemyController.View.FbxAnimation.Play("Idle");
            bossEnemyController.View.FbxAnimation.Stop();
            bossEnemyController.View.ShowAndHideViewsForCaching();
            MapEnemyTypeToCachedGo[EEnemyType.HospitalBoss].SetActive(false);

            return bossEnemyController.gameObject;
        }

        private UnityEngine.GameObject CacheFishBoss()
        {
            CacheBoss(EEnemyType.FishBoss);

            MapEnemyTypeToCachedGo[EEnemyType.FishBoss].SetActive(true);
            var bossEnemyController = MapEnemyTypeToCachedGo[EEnemyType.FishBoss].GetComponent<FishBossEnemyController>();
            bossEnemyController.View.FbxAnimation.Play("Idle");
            bossEnemyController.View.FbxAnimation.Stop();
            bossEnemyController.View.ShowAndHideViewsForCaching();
            MapEnemyTypeToCachedGo[EEnemyType.FishBoss].SetActive(false);

            return bossEnemyController.gameObject;
        }

        private UnityEngine.GameObject CachePuppetBoss()
        {
            CacheBoss(EEnemyType.PuppetBoss);

            MapEnemyTypeToCachedGo[EEnemyType.PuppetBoss].SetActive(true);
            var bossEnemyController = MapEnemyTypeToCachedGo[EEnemyType.PuppetBoss].GetComponent<PuppetBossEnemyController>();
            bossEnemyController.View.FbxAnimation.Play("Idle");
            bossEnemyController.View.FbxAnimation.Stop();
            bossEnemyController.View.ShowAndHideViewsForCaching();
            MapEnemyTypeToCachedGo[EEnemyType.PuppetBoss].SetActive(false);

            return bossEnemyController.gameObject;
        }

        /// <summary>
        /// Loads a boss prefab at most once per type, inactive, into CachedEnemiesContainer. Its
        /// path must already be in MapEnemyTypeToPrefabFilePath, otherwise the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public void CacheBoss(EEnemyType type)
        {
            if (MapEnemyTypeToCachedGo == null)
            {
                MapEnemyTypeToCachedGo = new System.Collections.Generic.Dictionary<EEnemyType, UnityEngine.GameObject>();
            }

            if (!MapEnemyTypeToCachedGo.ContainsKey(type))
            {
                var bossPrefab = SyroLio.UI.PrefabFactory.InstatiatePrefab(
                    MapEnemyTypeToPrefabFilePath[type]);
                bossPrefab.transform.SetParent(this.GoCachedEnemiesContainer.transform
                    , true);
                bossPrefab.gameObject.SetActive(false);
                MapEnemyTypeToCachedGo.Add(type, bossPrefab);
            }
        }

        /// <summary>
        /// Clones the cached instance for the type and throws KeyNotFoundException if CacheBoss
        /// never ran for it, e.g. asking for FishBoss in the Granny world.
        /// </summary>
        public EnemyController CreateBoss(EEnemyType type)
        {
            BossEnemyController bossEnemy = null;

            // The clone is created next to the cached instance and copies its inactive state, so
            // it is activated here before the controller is fetched and moved to EnemiesContainer.
            var go = UnityEngine.Object.Instantiate(
                MapEnemyTypeToCachedGo[type]
                , MapEnemyTypeToCachedGo[type].transform.parent
                , true);
            go.SetActive(true);

            bossEnemy = go.GetComponent<BossEnemyController>();
            bossEnemy.transform.SetParent(this.GoEnemiesContainer.transform
                , true);
            bossEnemy.ManualAwake();

            return bossEnemy;
        }

        public void ShowBoss(EnemyController obj)
        {
            obj.gameObject.SetActive(true);
        }

        public void HideBoss(EnemyController obj)
        {
            obj.gameObject.SetActive(false);
        }

        /// <summary>
        /// Bosses are not pooled: Unity destroys the clone at the end of the current frame, and the
        /// cached instance stays for the next CreateBoss.
        /// </summary>
        public void RemoveBoss(EnemyController obj)
        {
            UnityEngine.Object.Destroy(obj.gameObject);
        }

        /// <summary>
        /// Each call creates a new inactive weak point template and overwrites _weakPointCached, so
        /// CreateWakePoint clones the latest one.
        /// </summary>
        private void CacheWakePoint()
        {
            _weakPointCached = SyroLio.UI.PrefabFactory.CreateInstance<WeakPointController>(
                "Characters/Enemies/Bosses/WeakPoint/Prefabs/WeakPoint");
            _weakPointCached.transform.SetParent(this.GoCachedEnemiesContainer.transform
                , true);
            _weakPointCached.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clones the template made by CacheWakePoint. The clone gets no parent, so it appears at
        /// the scene root, and it is activated because the template is inactive.
        /// </summary>
        public WeakPointController CreateWakePoint()
        {
            var wp = UnityEngine.Object.Instantiate(_weakPointCached);
            wp.gameObject.SetActive(true);

            return wp;
        }
        private WeakPointController _weakPointCached;

        #endregion

        #endregion
    }
}
