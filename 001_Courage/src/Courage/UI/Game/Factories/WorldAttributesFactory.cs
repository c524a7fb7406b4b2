/*
 * Builds and hands out the 2D world decorations: stairs, handrails, wallpapers, backgrounds,
 * vignettes and per-world props. The constructor creates an empty GameObject hierarchy, and
 * CreateResourcesCacheForWorldType fills it for one world type with hidden template objects, so it
 * must run before any Create method. Decorations come out in two ways: pooled CSprites restyled
 * from a hidden default template (CreateDecoration, returned through RemoveDecoration), or full
 * clones of an inactive cached GameObject (CreateDecorationFromCache and the broken wallpapers).
 * The Create methods then reparent the result and set its z from the depth markers in
 * Depths2DContainer.
 */
using UnityEngine;
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using SyroLio.Core;
using SyroLio.UI;
using Courage.UI.Game.Components;
using Courage.UI.Game.DecorationsGenerator.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations;

namespace Courage.UI.Game.Factories
{
    /// <summary>
    /// A Singleton, so every caller shares one set of containers, templates, caches and pool.
    /// </summary>
    public class WorldAttributesFactory : Singleton<WorldAttributesFactory>
    {
        /// <summary>
        /// Root of the hierarchy; Stairs, Handrails, Wallpapers, Decorations and Pools hang under
        /// it, and the DefaultDecorations and CachedDecorations containers hang under Pools.
        /// </summary>
        public GameObject GoParentContainer { get; private set; }
        public GameObject GoStairsContainer { get; private set; }
        public GameObject GoHandrailsContainer { get; private set; }
        public GameObject GoWallpapersContainer { get; private set; }
        public GameObject GoDecorationsContainer { get; private set; }
        public GameObject GoPoolsContainer { get; private set; }
        public GameObject GoDefaultDecorationsContainer { get; private set; }
        public GameObject GoCachedDecorationsContainer { get; private set; }

        /// <summary>
        /// Public so other code can use the same name as the Pools container created in the
        /// constructor.
        /// </summary>
        public const string kGoPoolsContainerName = "Pools";

        /// <summary>
        /// Filled by string.Format with the world type's enum name and either a wallpaper index or
        /// a broken wallpaper type. For example, Granny with 1 gives
        /// "WorldsAttributes/Granny/Prefabs/Wallpaper1", and Granny with HoleOpen gives
        /// "WorldsAttributes/Granny/Prefabs/WallpaperHoleOpen".
        /// </summary>
        private const string kWallpaperPrefabFilePathForm = "WorldsAttributes/{0}/Prefabs/Wallpaper{1}";

        /// <summary>
        /// Supplies the z depth markers (BlackBackground, ForegroundVignette, Wallpapers,
        /// GrannyKusokA, GrannyKusokB) read by the Create methods. It is not set anywhere in this
        /// class, so it must be assigned before those methods run.
        /// </summary>
        public Depths2DContainer Depths2DContainer;

        /// <summary>
        /// Resource path for each attribute type. RegisterPrefab keeps the first path given for a
        /// type, and both the template creation and the cache loop read their path from here.
        /// </summary>
        private Dictionary<EWorldAttributeType, string> _mapWorldAttributeTypeToPrefabFilePath;

        /// <summary>
        /// Inactive wallpaper templates by world and index. CreateWallpaperDecoration picks an
        /// index at random from 0 to count−1, so the indices registered must run from 0 with no
        /// gaps.
        /// </summary>
        private Dictionary<EWorldType, Dictionary<int, CSprite>> _mapWorldTypeToMapWallpaperIndexToDefaultWallpapers;
        /// <summary>
        /// Inactive CSprite templates, one per attribute type. CreateDecoration copies a template's
        /// transform, rect and sprite settings onto a pooled object.
        /// </summary>
        private Dictionary<EWorldAttributeType, CSprite> _mapWorldAttributeTypeToDefaultDecoration;

        /// <summary>
        /// Supplies every CSprite returned by CreateDecoration. It is created fresh on each
        /// CreateResourcesCacheForWorldType call.
        /// </summary>
        private PoolOfMonoBehaviours<CSprite> _decorationsPool;

        /// <summary>
        /// Types registered with useForCache. The loop at the end of
        /// CreateResourcesCacheForWorldType instantiates one hidden GameObject for each entry.
        /// </summary>
        private List<EWorldAttributeType> _worldAttributeTypeForCaching;
        /// <summary>
        /// Hidden, inactive GameObjects that CreateDecorationFromCache clones with
        /// GameObject.Instantiate. It is rebuilt at the end of each
        /// CreateResourcesCacheForWorldType call.
        /// </summary>
        private Dictionary<EWorldAttributeType, GameObject> _mapWorldAttributeTypeToCachedGo;

        /// <summary>
        /// Hidden broken wallpaper objects by world and hole type. CreateBrokenWallpaperDecoration
        /// clones these rather than taking from the pool.
        /// </summary>
        private Dictionary<EWorldType, Dictionary<EBrokenWallpaperType, GameObject>> _mapWorldTypeToMapBrokenWallpaperTypeToCachedGo;

        /// <summary>
        /// Builds only the empty container hierarchy and the caching list. The other maps and the
        /// pool are created later, lazily or by CreateResourcesCacheForWorldType.
        /// </summary>
        public WorldAttributesFactory()
        {
            GoParentContainer = GameObjectUtils.CreateGo("WorldAttributes");

            GoStairsContainer = GameObjectUtils.CreateGo("StairsContainer");
            // With worldPositionStays set to true, each container keeps its world transform when
            // it is reparented under the root.
            GoStairsContainer.transform.SetParent(GoParentContainer.transform, true);

            GoHandrailsContainer = GameObjectUtils.CreateGo("HandrailsContainer");
            GoHandrailsContainer.transform.SetParent(GoParentContainer.transform, true);

            GoWallpapersContainer = GameObjectUtils.CreateGo("WallpapersContainer");
            GoWallpapersContainer.transform.SetParent(GoParentContainer.transform, true);

            GoDecorationsContainer = GameObjectUtils.CreateGo("DecorationsContainer");
            GoDecorationsContainer.transform.SetParent(GoParentContainer.transform, true);

            GoPoolsContainer = GameObjectUtils.CreateGo(kGoPoolsContainerName);
            GoPoolsContainer.transform.SetParent(GoParentContainer.transform, true);

            // Default templates sit under Pools and are set inactive when created, so they never
            // render. They only serve as sources to copy from.
            GoDefaultDecorationsContainer = GameObjectUtils.CreateGo("DefaultDecorationsContainer");
            GoDefaultDecorationsContainer.transform.SetParent(GoPoolsContainer.transform, true);

            GoCachedDecorationsContainer = GameObjectUtils.CreateGo("CachedDecorationsContainer");
            GoCachedDecorationsContainer.transform.SetParent(GoPoolsContainer.transform, true);

            // Must exist before RegisterPrefab runs, because RegisterPrefab appends to this list
            // without a null check, unlike the dictionaries, which it creates on first use.
            _worldAttributeTypeForCaching = new List<EWorldAttributeType>();
        }

        /// <summary>
        /// Loads the wallpaper prefab for one world and index, parks it inactive under the default
        /// container and records it. A pair that is already registered is skipped, so repeat calls
        /// load nothing.
        /// </summary>
        private void InitAndRegisterDefaultWallpaper(EWorldType worldType, int wallpaperIndx)
        {
            if (_mapWorldTypeToMapWallpaperIndexToDefaultWallpapers == null)
            {
                _mapWorldTypeToMapWallpaperIndexToDefaultWallpapers = new Dictionary<EWorldType, Dictionary<int, CSprite>>();
            }

            // Creates the inner index map the first time a world type is seen.
            if (!_mapWorldTypeToMapWallpaperIndexToDefaultWallpapers.ContainsKey(worldType))
            {
                _mapWorldTypeToMapWallpaperIndexToDefaultWallpapers.Add(worldType, new Dictionary<int, CSprite>());
            }

            if (!_mapWorldTypeToMapWallpaperIndexToDefaultWallpapers[worldType].ContainsKey(wallpaperIndx))
            {
                // For Hospital with index 2, the path is
                // "WorldsAttributes/Hospital/Prefabs/Wallpaper2".
                CSprite cSpriteWallpaper = PrefabFactory.CreateInstance<CSprite>(string.Format(kWallpaperPrefabFilePathForm, worldType, wallpaperIndx));
                cSpriteWallpaper.transform.SetParent(GoDefaultDecorationsContainer.transform, true);
                // Deactivated so the template never shows; only its sprite, transform and rect are
                // read later.
                cSpriteWallpaper.gameObject.SetActive(false);
                _mapWorldTypeToMapWallpaperIndexToDefaultWallpapers[worldType].Add(wallpaperIndx, cSpriteWallpaper);
            }
        }

        /// <summary>
        /// Registers the path without queuing it for caching, then creates at most one inactive
        /// CSprite template per type. CreateDecoration needs that template.
        /// </summary>
        private void InitAndRegisterDefaultDecoration(EWorldAttributeType worldAttributeType, string prefabFilePath)
        {
            RegisterPrefab(worldAttributeType, prefabFilePath, false);

            if (_mapWorldAttributeTypeToDefaultDecoration == null)
            {
                _mapWorldAttributeTypeToDefaultDecoration = new Dictionary<EWorldAttributeType, CSprite>();
            }

            if (!_mapWorldAttributeTypeToDefaultDecoration.ContainsKey(worldAttributeType))
            {
                // Reads the path back from the map instead of using prefabFilePath. If the type
                // was registered earlier with another path, the earlier path is the one loaded.
                CSprite cSpriteForDefault = PrefabFactory.CreateInstance<CSprite>(_mapWorldAttributeTypeToPrefabFilePath[worldAttributeType]);
                cSpriteForDefault.transform.SetParent(GoDefaultDecorationsContainer.transform, true);
                cSpriteForDefault.gameObject.SetActive(false);
                _mapWorldAttributeTypeToDefaultDecoration.Add(worldAttributeType, cSpriteForDefault);
            }
        }

        /// <summary>
        /// Records a type's resource path. When useForCache is true, it also queues the type so
        /// that CreateResourcesCacheForWorldType builds a hidden clone source for it.
        /// </summary>
        private void RegisterPrefab(EWorldAttributeType worldAttributeType, string prefabFilePath, bool useForCache)
        {
            if (_mapWorldAttributeTypeToPrefabFilePath == null)
            {
                _mapWorldAttributeTypeToPrefabFilePath = new Dictionary<EWorldAttributeType, string>();
            }

            // A duplicate type keeps its original path; the new path is ignored.
            if (!_mapWorldAttributeTypeToPrefabFilePath.ContainsKey(worldAttributeType))
            {
                _mapWorldAttributeTypeToPrefabFilePath.Add(worldAttributeType, prefabFilePath);
            }

            // Appending happens whether or not the path was already present, because this check is
            // independent of the one above.
            if (useForCache)
            {
                _worldAttributeTypeForCaching.Add(worldAttributeType);
            }
        }

        /// <summary>
        /// Prepares all decoration sources for one world. It rebuilds the pool, then registers the
        /// templates shared by all worlds, then the world-specific ones, and finally instantiates
        /// every queued cached type. A world type with no case gets only the shared set and no
        /// wallpapers, so CreateWallpaperDecoration would then find no entry for it.
        /// </summary>
        public void CreateResourcesCacheForWorldType(EWorldType worldType)
        {
            // Creating a new pool and parenting its container under Pools keeps pooled decorations
            // inside the factory's hierarchy. The arguments passed are 70, "Decorations" and the
            // Stairs prefab path, and every item is restyled by CreateDecoration anyway.
            _decorationsPool = new PoolOfMonoBehaviours<CSprite>();
            _decorationsPool.InitializePoolOfMonoBehaviours(70, "Decorations", "WorldsAttributes/AllWorlds/Prefabs/Stairs");
            _decorationsPool.Container.SetParent(GoPoolsContainer.transform, true);

            // These two are cached rather than templated: CreateBlackBackground and
            // CreateForegroundVignette clone them through CreateDecorationFromCache.
            RegisterPrefab(EWorldAttributeType.BlackBackground,
                "WorldsAttributes/AllWorlds/Prefabs/BlackBackground", true);

            RegisterPrefab(EWorldAttributeType.ForegroundVignette,
                "WorldsAttributes/AllWorlds/Prefabs/ForegroundVignette", true);

            // Stairs and Handrail templates are needed by CreateStairsDecoration and
            // CreateHandrailsDecoration for every world.
            InitAndRegisterDefaultDecoration(EWorldAttributeType.Stairs,
                "WorldsAttributes/AllWorlds/Prefabs/Stairs");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.Handrail,
                "WorldsAttributes/AllWorlds/Prefabs/Handrail");

            InitAndRegisterDefaultDecoration(EWorldAttributeType.BrokenWallpaperHoleOpenDecal1,
                "WorldsAttributes/AllWorlds/Prefabs/BrokenWallpaperHoleOpenDecal1");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BrokenWallpaperHoleOpenDecal2,
                "WorldsAttributes/AllWorlds/Prefabs/BrokenWallpaperHoleOpenDecal2");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BrokenWallpaperHoleCloseDecal1,
                "WorldsAttributes/AllWorlds/Prefabs/BrokenWallpaperHoleCloseDecal1");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BrokenWallpaperHoleCloseDecal2,
                "WorldsAttributes/AllWorlds/Prefabs/BrokenWallpaperHoleCloseDecal2");

            //Granny Decorations
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BlackPlane,
                "WorldsAttributes/Granny/Prefabs/BlackPlane");

            InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyHand1,
                "WorldsAttributes/Granny/Prefabs/BloodyHand1");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyHand2,
                "WorldsAttributes/Granny/Prefabs/BloodyHand2");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyHand3,
                "WorldsAttributes/Granny/Prefabs/BloodyHand3");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyHand4,
                "WorldsAttributes/Granny/Prefabs/BloodyHand4");

            InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyVignette,
                "WorldsAttributes/Granny/Prefabs/GrannyVignette");


            //Hospital Decorations
            InitAndRegisterDefaultDecoration(EWorldAttributeType.Snowflakes,
                        "WorldsAttributes/Hospital/Prefabs/Snowflakes");
            InitAndRegisterDefaultDecoration(EWorldAttributeType.HospitalTuman,
                "WorldsAttributes/Hospital/Prefabs/Tuman");

            // Only the chosen world's case runs, so types registered in the other cases are
            // missing from the maps. Looking one up afterwards throws KeyNotFoundException.
            switch (worldType)
            {
                case EWorldType.Granny:
                    {
                        // The world's boss background is cached so that CreateBossBackground can
                        // clone it.
                        RegisterPrefab(EWorldAttributeType.GrannyBossBackground,
                            "WorldsAttributes/Granny/Prefabs/BossBackground", true);

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyIcon,
                            "WorldsAttributes/AllWorlds/Prefabs/GrannyIcon");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyClockWooden,
                            "WorldsAttributes/Granny/Prefabs/ClockWooden");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyClockCat,
                            "WorldsAttributes/Granny/Prefabs/ClockCat");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyPicture1,
                            "WorldsAttributes/Granny/Prefabs/Picture1");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyPicture2,
                            "WorldsAttributes/Granny/Prefabs/Picture2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyPicture3,
                            "WorldsAttributes/Granny/Prefabs/Picture3");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyPicture4,
                            "WorldsAttributes/Granny/Prefabs/Picture4");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyTv,
                            "WorldsAttributes/Granny/Prefabs/Tv");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyWrightings1,
                            "WorldsAttributes/Granny/Prefabs/BloodyWrightings1");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BloodyWrightings2,
                            "WorldsAttributes/Granny/Prefabs/BloodyWrightings2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyKusokA,
                            "WorldsAttributes/Granny/Prefabs/KusokA");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyKusokB,
                            "WorldsAttributes/Granny/Prefabs/KusokB");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyKusokC,
                            "WorldsAttributes/Granny/Prefabs/KusokC");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.ObjectA1,
                            "WorldsAttributes/Granny/Prefabs/ObjectA1");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.ObjectA2,
                            "WorldsAttributes/Granny/Prefabs/ObjectA2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.ObjectA3,
                            "WorldsAttributes/Granny/Prefabs/ObjectA3");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.ObjectA4,
                            "WorldsAttributes/Granny/Prefabs/ObjectA4");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BlurryClockB,
                            "WorldsAttributes/Granny/Prefabs/BlurryClockB");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BlurryClockC,
                            "WorldsAttributes/Granny/Prefabs/BlurryClockC");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BlurryShkaf,
                            "WorldsAttributes/Granny/Prefabs/BlurryShkaf");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.GrannyTuman,
                            "WorldsAttributes/Granny/Prefabs/Tuman");


                        // Indices 0, 1 and 2 give a count of 3, which CreateWallpaperDecoration
                        // uses as the exclusive upper bound of its random pick.
                        InitAndRegisterDefaultWallpaper(EWorldType.Granny, 0);
                        InitAndRegisterDefaultWallpaper(EWorldType.Granny, 1);
                        InitAndRegisterDefaultWallpaper(EWorldType.Granny, 2);
                        // Both hole types are cached for every world that has a case, so
                        // CreateBrokenWallpaperDecoration can be asked for either.
                        CacheBrokenWallpaper(EWorldType.Granny, EBrokenWallpaperType.HoleOpen);
                        CacheBrokenWallpaper(EWorldType.Granny, EBrokenWallpaperType.HoleClose);
                    }
                    break;
                case EWorldType.Hospital:
                    {
                        // Dymka is cached here, so CreateHospitalDymkaDecoration works only after
                        // the Hospital setup.
                        RegisterPrefab(EWorldAttributeType.HospitalBossBackground,
                            "WorldsAttributes/Hospital/Prefabs/BossBackground", true);

                        RegisterPrefab(EWorldAttributeType.Dymka,
                            "WorldsAttributes/Hospital/Prefabs/Dymka", true);

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.HospitalIcon,
                            "WorldsAttributes/AllWorlds/Prefabs/HospitalIcon");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.DropCounter1,
                            "WorldsAttributes/Hospital/Prefabs/DropCounter1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.DropCounter2,
                            "WorldsAttributes/Hospital/Prefabs/DropCounter2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture1,
                            "WorldsAttributes/Hospital/Prefabs/XPicture1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture2,
                            "WorldsAttributes/Hospital/Prefabs/XPicture2");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture3,
                            "WorldsAttributes/Hospital/Prefabs/XPicture3");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture4,
                            "WorldsAttributes/Hospital/Prefabs/XPicture4");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture5,
                            "WorldsAttributes/Hospital/Prefabs/XPicture5");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XPicture6,
                            "WorldsAttributes/Hospital/Prefabs/XPicture6");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PosterPicture1,
                            "WorldsAttributes/Hospital/Prefabs/PosterPicture1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PosterPicture2,
                            "WorldsAttributes/Hospital/Prefabs/PosterPicture2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Plitka1,
                            "WorldsAttributes/Hospital/Prefabs/Plitka1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Plitka2,
                            "WorldsAttributes/Hospital/Prefabs/Plitka2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Wheelchair,
                            "WorldsAttributes/Hospital/Prefabs/Wheelchair");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.HospitalKusokA,
                            "WorldsAttributes/Hospital/Prefabs/HospitalKusokA");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.HospitalKusokB,
                            "WorldsAttributes/Hospital/Prefabs/HospitalKusokB");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.HospitalKusokC,
                            "WorldsAttributes/Hospital/Prefabs/HospitalKusokC");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BigTiles1,
                            "WorldsAttributes/Hospital/Prefabs/BigTiles1");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FarTiles,
                            "WorldsAttributes/Hospital/Prefabs/FarTiles");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XBPicture1,
                            "WorldsAttributes/Hospital/Prefabs/XBPicture1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XBPicture2,
                            "WorldsAttributes/Hospital/Prefabs/XBPicture2");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XBPicture3,
                            "WorldsAttributes/Hospital/Prefabs/XBPicture3");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XBPicture4,
                            "WorldsAttributes/Hospital/Prefabs/XBPicture4");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.XBPicture5,
                            "WorldsAttributes/Hospital/Prefabs/XBPicture5");


                        InitAndRegisterDefaultWallpaper(EWorldType.Hospital, 0);
                        InitAndRegisterDefaultWallpaper(EWorldType.Hospital, 1);
                        InitAndRegisterDefaultWallpaper(EWorldType.Hospital, 2);
                        CacheBrokenWallpaper(EWorldType.Hospital, EBrokenWallpaperType.HoleOpen);
                        CacheBrokenWallpaper(EWorldType.Hospital, EBrokenWallpaperType.HoleClose);

                    }
                    break;
                case EWorldType.Fish:
                    {
                        // The corner pipe, rat and pipes group types cached in this case are the
                        // ones the CreateHospitalCornerPipe, CreateHospitalRat and
                        // CreateHospitalPipesGroup methods clone. Those methods therefore need
                        // this Fish setup to have run.
                        RegisterPrefab(EWorldAttributeType.FishBossBackground,
                                       "WorldsAttributes/Fish/Prefabs/BossBackground", true);
                        RegisterPrefab(EWorldAttributeType.CornerPipeUpward1,
                                       "WorldsAttributes/Fish/Prefabs/CornerPipeUpward1", true);
                        RegisterPrefab(EWorldAttributeType.CornerPipeUpward2,
                                        "WorldsAttributes/Fish/Prefabs/CornerPipeUpward2", true);
                        RegisterPrefab(EWorldAttributeType.CornerPipeDownward,
                                        "WorldsAttributes/Fish/Prefabs/CornerPipeDownward", true);
                        RegisterPrefab(EWorldAttributeType.RatLeft,
                                        "WorldsAttributes/Fish/Prefabs/RatLeft", true);
                        RegisterPrefab(EWorldAttributeType.RatRight,
                                        "WorldsAttributes/Fish/Prefabs/RatRight", true);
                        RegisterPrefab(EWorldAttributeType.RatEye,
                                        "WorldsAttributes/Fish/Prefabs/RatEye", true);
                        RegisterPrefab(EWorldAttributeType.CogwheelsGroupBig1,
                                        "WorldsAttributes/Fish/Prefabs/CogwheelsGroupBig1", true);
                        RegisterPrefab(EWorldAttributeType.CogwheelsGroupBig2,
                                       "WorldsAttributes/Fish/Prefabs/CogwheelsGroupBig2", true);
                        RegisterPrefab(EWorldAttributeType.CogwheelsGroupSmall1,
                                      "WorldsAttributes/Fish/Prefabs/CogwheelsGroupSmall1", true);
                        RegisterPrefab(EWorldAttributeType.CogwheelsGroupSmall2,
                                           "WorldsAttributes/Fish/Prefabs/CogwheelsGroupSmall2", true);
                        RegisterPrefab(EWorldAttributeType.CogwheelsGroupSmall3,
                                        "WorldsAttributes/Fish/Prefabs/CogwheelsGroupSmall3", true);
                        RegisterPrefab(EWorldAttributeType.Bouble1,
                                       "WorldsAttributes/Fish/Prefabs/Bouble1", true);
                        RegisterPrefab(EWorldAttributeType.Bouble2,
                                    "WorldsAttributes/Fish/Prefabs/Bouble2", true);
                        RegisterPrefab(EWorldAttributeType.WhallPipesGroup1,
                                      "WorldsAttributes/Fish/Prefabs/WhallPipesGroup1", true);
                        RegisterPrefab(EWorldAttributeType.WhallPipesGroup2,
                                       "WorldsAttributes/Fish/Prefabs/WhallPipesGroup2", true);
                        RegisterPrefab(EWorldAttributeType.WhallPipesGroup3,
                                       "WorldsAttributes/Fish/Prefabs/WhallPipesGroup3", true);
                        RegisterPrefab(EWorldAttributeType.StairsPipesGroup1,
                                       "WorldsAttributes/Fish/Prefabs/StairsPipesGroup1", true);
                        RegisterPrefab(EWorldAttributeType.StairsPipesGroup2,
                                       "WorldsAttributes/Fish/Prefabs/StairsPipesGroup2", true);
                        RegisterPrefab(EWorldAttributeType.StairsPipesGroup3,
                                       "WorldsAttributes/Fish/Prefabs/StairsPipesGroup3", true);
                        RegisterPrefab(EWorldAttributeType.StairsPipesGroup4,
                                      "WorldsAttributes/Fish/Prefabs/StairsPipesGroup4", true);
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FishIcon,
                                      "WorldsAttributes/AllWorlds/Prefabs/FishIcon");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.ChildsSkull,
                                       "WorldsAttributes/Fish/Prefabs/ChildsSkull");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Cogwheel2,
                                        "WorldsAttributes/Fish/Prefabs/Cogwheel2");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FishKusokA,
                                       "WorldsAttributes/Fish/Prefabs/FishKusokA");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FishKusokB,
                                       "WorldsAttributes/Fish/Prefabs/FishKusokB");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FishKusokC,
                                       "WorldsAttributes/Fish/Prefabs/FishKusokC");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Seaweed1,
                                       "WorldsAttributes/Fish/Prefabs/Seaweed1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Seaweed2,
                                      "WorldsAttributes/Fish/Prefabs/Seaweed2");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Seaweed3,
                                       "WorldsAttributes/Fish/Prefabs/Seaweed3");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossCogwheel1,
                                        "WorldsAttributes/Fish/Prefabs/BossCogwheel1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossCogwheel2,
                                     "WorldsAttributes/Fish/Prefabs/BossCogwheel2");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossCornerPipe,
                                      "WorldsAttributes/Fish/Prefabs/BossCornerPipe");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossSkull1,
                                     "WorldsAttributes/Fish/Prefabs/BossSkull1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossSkull2,
                                     "WorldsAttributes/Fish/Prefabs/BossSkull2");
                        InitAndRegisterDefaultWallpaper(EWorldType.Fish, 0);
                        InitAndRegisterDefaultWallpaper(EWorldType.Fish, 1);
                        InitAndRegisterDefaultWallpaper(EWorldType.Fish, 2);
                        CacheBrokenWallpaper(EWorldType.Fish, EBrokenWallpaperType.HoleOpen);
                        CacheBrokenWallpaper(EWorldType.Fish, EBrokenWallpaperType.HoleClose);
                    }
                    break;
                case EWorldType.Puppet:
                    {
                        // PuppetRedViniet and PuppetBossSpotLishts are cached only in this case,
                        // as their Create methods require.
                        RegisterPrefab(EWorldAttributeType.PuppetBossBackground,
                            "WorldsAttributes/Puppet/Prefabs/BossBackground", true);

                        RegisterPrefab(EWorldAttributeType.Kacheli1,
                            "WorldsAttributes/Puppet/Prefabs/Kacheli1", true);
                        RegisterPrefab(EWorldAttributeType.Kacheli2,
                            "WorldsAttributes/Puppet/Prefabs/Kacheli2", true);

                        RegisterPrefab(EWorldAttributeType.Baloon1,
                            "WorldsAttributes/Puppet/Prefabs/Baloon1", true);
                        RegisterPrefab(EWorldAttributeType.Baloon2,
                            "WorldsAttributes/Puppet/Prefabs/Baloon2", true);
                        RegisterPrefab(EWorldAttributeType.BossBaloon,
                            "WorldsAttributes/Puppet/Prefabs/BossBaloon", true);
                        RegisterPrefab(EWorldAttributeType.BlurryBossBaloon1,
                            "WorldsAttributes/Puppet/Prefabs/BlurryBossBaloon1", true);
                        RegisterPrefab(EWorldAttributeType.BlurryBossBaloon2,
                            "WorldsAttributes/Puppet/Prefabs/BlurryBossBaloon2", true);

                        RegisterPrefab(EWorldAttributeType.PuppetRedViniet,
                            "WorldsAttributes/Puppet/Prefabs/PuppetRedViniet", true);

                        RegisterPrefab(EWorldAttributeType.BossKacheli1,
                            "WorldsAttributes/Puppet/Prefabs/BossKacheli1", true);

                        RegisterPrefab(EWorldAttributeType.PuppetBossSpotLishts,
                            "WorldsAttributes/Puppet/Prefabs/PuppetBossSpotLishts", true);

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetIcon,
                            "WorldsAttributes/AllWorlds/Prefabs/PuppetIcon");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.StairsDecals,
                            "WorldsAttributes/Puppet/Prefabs/StairsDecals");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Kegla,
                            "WorldsAttributes/Puppet/Prefabs/Kegla");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Curtain1,
                            "WorldsAttributes/Puppet/Prefabs/Curtain1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Curtain2,
                            "WorldsAttributes/Puppet/Prefabs/Curtain2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Flazhki1,
                            "WorldsAttributes/Puppet/Prefabs/Flazhki1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Flazhki2,
                            "WorldsAttributes/Puppet/Prefabs/Flazhki2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FrontalRopeLadder1,
                            "WorldsAttributes/Puppet/Prefabs/FrontalRopeLadder1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.FrontalRopeLadder2,
                            "WorldsAttributes/Puppet/Prefabs/FrontalRopeLadder2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetBall1,
                            "WorldsAttributes/Puppet/Prefabs/PuppetBall1");
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetBall2,
                            "WorldsAttributes/Puppet/Prefabs/PuppetBall2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetKusokA,
                            "WorldsAttributes/Puppet/Prefabs/PuppetKusokA");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetKusokB,
                            "WorldsAttributes/Puppet/Prefabs/PuppetKusokB");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BigKegla,
                            "WorldsAttributes/Puppet/Prefabs/BigKegla");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BigBlueBall,
                            "WorldsAttributes/Puppet/Prefabs/BigBlueBall");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BigRedBall,
                            "WorldsAttributes/Puppet/Prefabs/BigRedBall");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossRopeLadder,
                            "WorldsAttributes/Puppet/Prefabs/BossRopeLadder");
                            
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossFlazhki,
                            "WorldsAttributes/Puppet/Prefabs/BossFlazhki");
                            
                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossBlurryBall,
                            "WorldsAttributes/Puppet/Prefabs/BossBlurryBall");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Draperija,
                            "WorldsAttributes/Puppet/Prefabs/Draperija");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.BossKachelki2,
                            "WorldsAttributes/Puppet/Prefabs/BossKachelki2");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.PuppetTuman,
                            "WorldsAttributes/Puppet/Prefabs/Tuman");

                        InitAndRegisterDefaultDecoration(EWorldAttributeType.Pepel,
                            "WorldsAttributes/Puppet/Prefabs/Pepel");

                        InitAndRegisterDefaultWallpaper(EWorldType.Puppet, 0);
                        InitAndRegisterDefaultWallpaper(EWorldType.Puppet, 1);
                        InitAndRegisterDefaultWallpaper(EWorldType.Puppet, 2);
                        CacheBrokenWallpaper(EWorldType.Puppet, EBrokenWallpaperType.HoleOpen);
                        CacheBrokenWallpaper(EWorldType.Puppet, EBrokenWallpaperType.HoleClose);
                    }
                    break;
            }

            // This runs after the switch so it also picks up the world-specific types queued
            // above. The map is replaced, which drops the references to any objects cached by an
            // earlier call.
            _mapWorldAttributeTypeToCachedGo = new Dictionary<EWorldAttributeType, GameObject>();
            foreach (var worldAttributeType in _worldAttributeTypeForCaching)
            {
                // Instantiates the registered prefab once and parks it inactive under the cached
                // container; later requests clone this instance.
                GameObject goForCache = PrefabFactory.InstatiatePrefab(_mapWorldAttributeTypeToPrefabFilePath[worldAttributeType]);
                goForCache.transform.SetParent(GoCachedDecorationsContainer.transform, true);
                goForCache.SetActive(false);
                _mapWorldAttributeTypeToCachedGo.Add(worldAttributeType, goForCache);
            }
        }

        /// <summary>
        /// Loads one broken wallpaper prefab for a world and keeps it inactive as a clone source. A
        /// pair that is already cached is skipped, so repeat calls do not load the prefab again.
        /// </summary>
        private void CacheBrokenWallpaper(EWorldType worldType, EBrokenWallpaperType brokenWallpaperType)
        {
            if (_mapWorldTypeToMapBrokenWallpaperTypeToCachedGo == null)
            {
                _mapWorldTypeToMapBrokenWallpaperTypeToCachedGo = new Dictionary<EWorldType, Dictionary<EBrokenWallpaperType, GameObject>>();
            }

            if (!_mapWorldTypeToMapBrokenWallpaperTypeToCachedGo.ContainsKey(worldType))
            {
                _mapWorldTypeToMapBrokenWallpaperTypeToCachedGo.Add(worldType, new Dictionary<EBrokenWallpaperType, GameObject>());
            }

            if (!_mapWorldTypeToMapBrokenWallpaperTypeToCachedGo[worldType].ContainsKey(brokenWallpaperType))
            {
                // For Fish with HoleClose, the path is
                // "WorldsAttributes/Fish/Prefabs/WallpaperHoleClose".
                string prefabFilePath = string.Format(kWallpaperPrefabFilePathForm, worldType, brokenWallpaperType);
                GameObject goForCache = PrefabFactory.InstatiatePrefab(prefabFilePath);
                goForCache.transform.SetParent(GoCachedDecorationsContainer.transform, true);
                goForCache.SetActive(false);
                _mapWorldTypeToMapBrokenWallpaperTypeToCachedGo[worldType].Add(brokenWallpaperType, goForCache);
            }
        }

        /// <summary>
        /// Clones the cached black background, puts it directly under the root container and sets
        /// its z to the BlackBackground marker. Unlike CreateBossBackground, it only assigns the
        /// camera and does not call ApplyResizing here.
        /// </summary>
        public void CreateBlackBackground(Camera cameraToPlaceOn)
        {
            GameObject go = CreateDecorationFromCache(EWorldAttributeType.BlackBackground);
            go.transform.SetParent(GoParentContainer.transform, true);
            MGTransformUtils.SetPosZ(go.transform, Depths2DContainer.BlackBackground.position.z);

            // The prefab must carry a ResizeSpriteRendererToOrtoCameraSizeCommand, or GetComponent
            // returns null and this assignment throws.
            go.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>().targetCamera = cameraToPlaceOn;
        }

        /// <summary>
        /// Same steps as CreateBlackBackground, using the ForegroundVignette marker's z, but it
        /// returns the clone so the caller can keep and control it.
        /// </summary>
        public GameObject CreateForegroundVignette(Camera cameraToPlaceOn)
        {
            GameObject go = CreateDecorationFromCache(EWorldAttributeType.ForegroundVignette);
            go.transform.SetParent(GoParentContainer.transform, true);
            MGTransformUtils.SetPosZ(go.transform, Depths2DContainer.ForegroundVignette.position.z);

            go.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>().targetCamera = cameraToPlaceOn;
            return go;
        }

        /// <summary>
        /// bossBackgroundType must be one of the boss background types cached for the current
        /// world, for example GrannyBossBackground after a Granny setup.
        /// </summary>
        public GameObject CreateBossBackground(Camera cameraToPlaceOn, EWorldAttributeType bossBackgroundType)
        {
            GameObject go = CreateDecorationFromCache(bossBackgroundType);
            go.transform.SetParent(GoDecorationsContainer.transform, true);
            // Placed 0.01 below the black background's z so the two never share a depth. If
            // BlackBackground is at z = 10, the boss background goes to 9.99.
            MGTransformUtils.SetPosZ(go.transform, Depths2DContainer.BlackBackground.position.z - 0.01f);

            var resizeCommand = go.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>();
            resizeCommand.targetCamera = cameraToPlaceOn;
            // Resizing is applied at once, after the camera is set, so the size matches that
            // camera before the object is returned.
            resizeCommand.ApplyResizing();

            return go;
        }

        /// <summary>
        /// Takes a pooled CSprite styled from the Stairs template and files it under the stairs
        /// container. Release it with RemoveDecoration.
        /// </summary>
        public CSprite CreateStairsDecoration()
        {
            CSprite cSpriteForDecoration = CreateDecoration(EWorldAttributeType.Stairs);
            cSpriteForDecoration.transform.SetParent(GoStairsContainer.transform, true);
            return cSpriteForDecoration;
        }

        /// <summary>
        /// Same as CreateStairsDecoration, using the Handrail template and the handrails container.
        /// </summary>
        public CSprite CreateHandrailsDecoration()
        {
            CSprite cSpriteForDecoration = CreateDecoration(EWorldAttributeType.Handrail);
            cSpriteForDecoration.transform.SetParent(GoHandrailsContainer.transform, true);
            return cSpriteForDecoration;
        }

        /// <summary>
        /// Picks one of the world's wallpaper templates at random and returns a pooled copy under
        /// the wallpapers container.
        /// </summary>
        public CSprite CreateWallpaperDecoration(EWorldType worldType)
        {
            // Random.Range with int arguments excludes the upper bound. With 3 registered
            // wallpapers this yields 0, 1 or 2, and each matches a key, because the keys are 0..2.
            int rndWallpaperIndx = UnityEngine.Random.Range(0, _mapWorldTypeToMapWallpaperIndexToDefaultWallpapers[worldType].Keys.Count);
            CSprite cSpriteForDecoration = CreateDecoration(_mapWorldTypeToMapWallpaperIndexToDefaultWallpapers[worldType][rndWallpaperIndx]);
            cSpriteForDecoration.transform.SetParent(GoWallpapersContainer.transform, true);
            return cSpriteForDecoration;
        }

        /// <summary>
        /// Clones the cached broken wallpaper with GameObject.Instantiate instead of taking from
        /// the pool, activates the clone and puts it under the wallpapers container.
        /// </summary>
        public CSprite CreateBrokenWallpaperDecoration(EWorldType worldType, EBrokenWallpaperType brokenWallpaperType)
        {
            // The cached object must have a CSprite component, or GetComponent returns null and
            // the following lines throw.
            CSprite cSpriteForDecoration = GameObject.Instantiate(_mapWorldTypeToMapBrokenWallpaperTypeToCachedGo[worldType][brokenWallpaperType]).GetComponent<CSprite>();
            cSpriteForDecoration.gameObject.SetActive(true);
            cSpriteForDecoration.transform.SetParent(GoWallpapersContainer.transform, true);
            return cSpriteForDecoration;
        }

        /// <summary>
        /// Works only for types registered through InitAndRegisterDefaultDecoration. Types that are
        /// only cached, such as BlackBackground, have no template here and the lookup throws.
        /// </summary>
        public CSprite CreateDecoration(EWorldAttributeType worldAttributeType)
        {
            return CreateDecoration(_mapWorldAttributeTypeToDefaultDecoration[worldAttributeType]);
        }

        /// <summary>
        /// Turns a pooled CSprite into a look-alike of the template. It copies world position,
        /// scale, rotation, rect, sprite, color and flips, so nothing from the item's previous use
        /// shows through.
        /// </summary>
        private CSprite CreateDecoration(CSprite defaultObj)
        {
            CSprite decoration = _decorationsPool.Create();
            decoration.transform.position = defaultObj.transform.position;
            decoration.transform.localScale = defaultObj.transform.localScale;
            decoration.transform.rotation = defaultObj.transform.rotation;
            // RectArea.LocalRect is copied too, so the pooled object's area matches the template's
            // and not that of whatever it held last time.
            decoration.RectArea.LocalRect = defaultObj.RectArea.LocalRect;

            // DOKill stops any DOTween tween still running on this renderer from a previous use.
            // Without it, a leftover color tween could overwrite the color set just below.
            decoration.SpriteRenderer.DOKill();
            decoration.SpriteRenderer.sprite = defaultObj.SpriteRenderer.sprite;
            decoration.SpriteRenderer.color = defaultObj.SpriteRenderer.color;
            decoration.SpriteRenderer.flipX = defaultObj.SpriteRenderer.flipX;
            decoration.SpriteRenderer.flipY = defaultObj.SpriteRenderer.flipY;

            // Every pooled decoration starts under the decorations container. Callers such as
            // CreateStairsDecoration then move it to their own container.
            decoration.transform.SetParent(GoDecorationsContainer.transform, true);
            return decoration;
        }

        /// <summary>
        /// Clears the sprite before handing the object back, so an idle pooled item holds no
        /// sprite. CreateDecoration assigns a new one on the next request.
        /// </summary>
        public void RemoveDecoration(CSprite obj)
        {
            obj.SpriteRenderer.sprite = null;
            _decorationsPool.Release(obj);
        }

        /// <summary>
        /// Returns an active clone of the cached object. Each call makes a new instance that is not
        /// pooled, and the cached source stays inactive and unchanged.
        /// </summary>
        public GameObject CreateDecorationFromCache(EWorldAttributeType worldAttributeType)
        {
            GameObject result = GameObject.Instantiate(_mapWorldAttributeTypeToCachedGo[worldAttributeType]);
            result.SetActive(true);
            return result;
        }

        /// <summary>
        /// Needs the Hospital setup, since Dymka is cached only in that case. The clone is resized
        /// to the given camera right away.
        /// </summary>
        public GameObject CreateHospitalDymkaDecoration(Camera cameraToPlaceOn)
        {
            GameObject hospitalDymka = CreateDecorationFromCache(EWorldAttributeType.Dymka);
            hospitalDymka.transform.SetParent(GoDecorationsContainer.transform, true);
            // Its z comes from the GrannyKusokB marker plus 0.01: a marker at z = 3 puts the clone
            // at 3.01.
            MGTransformUtils.SetPosZ(hospitalDymka.transform, Depths2DContainer.GrannyKusokB.position.z + 0.01f);

            var resizeCommand = hospitalDymka.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>();
            resizeCommand.targetCamera = cameraToPlaceOn;
            resizeCommand.ApplyResizing();
            return hospitalDymka;
        }

        /// <summary>
        /// Needs the Puppet setup. It sets ResizingType to AdjustWidthAndHeight before calling
        /// ApplyResizing, so the resize uses that mode.
        /// </summary>
        public GameObject CreatePuppetRedVinietDecoration(Camera cameraToPlaceOn)
        {
            GameObject redViniet = CreateDecorationFromCache(EWorldAttributeType.PuppetRedViniet);
            redViniet.transform.SetParent(GoDecorationsContainer.transform, true);
            
            // Takes the midpoint between the GrannyKusokA and GrannyKusokB z values and adds 0.1.
            // With markers at z = 2 and z = 4, the midpoint is 3 and the vignette goes to 3.1.
            MGTransformUtils.SetPosZ(redViniet.transform, Mathf.Lerp(Depths2DContainer.GrannyKusokA.position.z, Depths2DContainer.GrannyKusokB.position.z, 0.5f) + 0.1f);

            var resizeCommand = redViniet.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>();
            resizeCommand.targetCamera = cameraToPlaceOn;
            resizeCommand.ResizingType = EResizingType.AdjustWidthAndHeight;
            resizeCommand.ApplyResizing();
            return redViniet;
        }

        /// <summary>
        /// Needs the Puppet setup. It places the spot light group at a fixed offset from
        /// girlTransform, gives each of its three lights its own depth and then runs a positioning
        /// command with the camera.
        /// </summary>
        public GameObject CreatePuppetBossSpotLishtsDecoration(Camera cameraToPlaceOn, Transform girlTransform)
        {
            GameObject spotLishts = CreateDecorationFromCache(EWorldAttributeType.PuppetBossSpotLishts);
            spotLishts.transform.SetParent(GoDecorationsContainer.transform, true);

            // The offset is added to girlTransform's world position, so x and y follow where that
            // transform is at this moment; the z offset is 0.
            spotLishts.transform.position = girlTransform.position + new Vector3(-0.079413f, 1.659069f, 0f);
            var spotLishtsControllerComp = spotLishts.GetComponent<PuppetBossSpotLishtsController>();
            // SpotLights must hold at least three entries, because indices 0 to 2 are used. The
            // first two sit 0.009 and 0.011 above the Wallpapers z, bracketing 0.01, and the third
            // sits 0.001 below the GrannyKusokB z.
            MGTransformUtils.SetPosZ(spotLishtsControllerComp.SpotLights[0].transform, Depths2DContainer.Wallpapers.position.z + 0.009f);
            MGTransformUtils.SetPosZ(spotLishtsControllerComp.SpotLights[1].transform, Depths2DContainer.Wallpapers.position.z + 0.011f);
            MGTransformUtils.SetPosZ(spotLishtsControllerComp.SpotLights[2].transform, Depths2DContainer.GrannyKusokB.position.z - 0.001f);

            // Hands the spot light object and the camera's GameObject to
            // ChangeTargetPositionRelativelyToReferenceCommand. This runs after the fixed
            // placement above, which comes first.
            spotLishts.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(spotLishts, cameraToPlaceOn.gameObject, true, true, false));

            return spotLishts;
        }

        /// <summary>
        /// Maps typeIndex 1, 2 and 3 to CornerPipeUpward1, CornerPipeUpward2 and
        /// CornerPipeDownward. The three types are cached only by the Fish setup.
        /// </summary>
        public CornerPipeController CreateHospitalCornerPipeDecoration(int typeIndex)
        {
            CornerPipeController cornerPipe;

            EWorldAttributeType obstacleType = EWorldAttributeType.CornerPipeUpward1;
            // Any other typeIndex, such as 0 or 4, matches no case and keeps the CornerPipeUpward1
            // default.
            switch (typeIndex)
            {
                case 1:
                    obstacleType = EWorldAttributeType.CornerPipeUpward1;
                    break;
                case 2:
                    obstacleType = EWorldAttributeType.CornerPipeUpward2;
                    break;
                case 3:
                    obstacleType = EWorldAttributeType.CornerPipeDownward;
                    break;
            }

            // The cached prefab must carry a CornerPipeController, or GetComponent returns null
            // and the next line throws.
            cornerPipe = CreateDecorationFromCache(obstacleType).GetComponent<CornerPipeController>();
            cornerPipe.transform.SetParent(GoDecorationsContainer.transform, true);

            return cornerPipe;
        }

        /// <summary>
        /// pipesGroupType must be one of the pipes group types cached by the Fish setup,
        /// WhallPipesGroup1 to 3 or StairsPipesGroup1 to 4. The clone must carry a
        /// PipesGroupController.
        /// </summary>
        public PipesGroupController CreateHospitalPipesGroupDecoration(EWorldAttributeType pipesGroupType)
        {
            PipesGroupController pipesGroup;

            pipesGroup = CreateDecorationFromCache(pipesGroupType).GetComponent<PipesGroupController>();
            pipesGroup.transform.SetParent(GoDecorationsContainer.transform, true);

            return pipesGroup;
        }

        /// <summary>
        /// Creates one random rat per spawn point and returns them in spawn point order. An empty
        /// list gives an empty result.
        /// </summary>
        public List<RatController> CreateHospitalRatsDecorations(List<Transform> spawnPoints)
        {
            List<RatController> rats = new List<RatController>();
            foreach (var spawnPoint in spawnPoints)
            {
                RatController comp = CreateHospitalRatDecoration();
                // With worldPositionStays set to false, the rat's local transform values are kept,
                // so it is placed relative to the spawn point rather than where it sat before.
                comp.transform.SetParent(spawnPoint, false);
                comp.transform.localScale = Vector3.one;
                comp.transform.eulerAngles = Vector3.zero;
                // After scale and rotation are reset, world z is lowered by 0.001 from wherever
                // the reparenting left it, so the rat sits just off its spawn point's depth.
                MGTransformUtils.SetPosZ(comp.transform, comp.transform.position.z - 0.001f);

                rats.Add(comp);
            }
            return rats;
        }

        /// <summary>
        /// Clones a randomly chosen rat, puts it under the decorations container and calls
        /// CreateEye on it. Both rat types are cached only by the Fish setup.
        /// </summary>
        public RatController CreateHospitalRatDecoration()
        {
            RatController rat;

            EWorldAttributeType ratType = EWorldAttributeType.RatLeft;
            // Random.Range(1, 3) with int arguments returns 1 or 2, so RatLeft and RatRight each
            // have even odds and the default is always replaced.
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    ratType = EWorldAttributeType.RatLeft;
                    break;
                case 2:
                    ratType = EWorldAttributeType.RatRight;
                    break;
            }

            rat = CreateDecorationFromCache(ratType).GetComponent<RatController>();
            rat.transform.SetParent(GoDecorationsContainer.transform, true);
            // CreateEye runs after reparenting, so it acts on the rat once it sits under the
            // decorations container.
            rat.CreateEye();

            return rat;
        }
    }
}
