/*
 * Keeps inactive templates of the story text and the game pop-ups under a "CachedObjectsContainer"
 * child of a root made in the constructor, and hands out active clones of them under that root.
 * Templates are loaded once into the public _Cached fields, which callers pass back to
 * CreateObjectWithComponentFromCache to get a copy; story text is cached and cloned through
 * CreateStoryText instead.
 */
using Courage.UI.Game.PopUps;
using Courage.UI.Game.StoryTexts;

namespace Courage.UI.Game.Factories
{
    public class GenericFactory : SyroLio.Core.Singleton<GenericFactory>
    {
        #region Fields & Properties

        public const string kPopupsPrefabsFolderPath = "Game/UI/PopUps/Prefabs";
        public UnityEngine.GameObject GoParentContainer { get; private set; }
        public UnityEngine.GameObject GoCachedObjsContainer { get; private set; }
        public StoryTextController StoryText_Cached;
        public GamePausePopUp GamePausePopUp_Cached;
        public GameOverPopUp GameOverPopUp_Cached;
        public RateGamePopUp RateGamePopUp_Cached;
        public GameTutorialPopUp GameTutorialPopUp_Cached;

        #endregion
        #region Singleton Methods & Initialization

        public GenericFactory()
        {
            // Cached templates live under CachedObjectsContainer, while every clone goes directly
            // under GenericObjectsContainer.
            GoParentContainer = new UnityEngine.GameObject("GenericObjectsContainer");
            GoCachedObjsContainer = new UnityEngine.GameObject("CachedObjectsContainer");
            GoCachedObjsContainer.transform.SetParent(
                this.GoParentContainer.transform
                , true);
        }

        #endregion
        #region Public - Object Creation And Destroying

        // Game scene
        public void CreateGameSceneResourcesCache_StoryTextOnly()
        {
            CreateStoryText(EPrefabCreatingType.OnlySaveInCache);
        }

        /// <summary>
        /// Loads each pop-up template once; a field that is already set is left as it is, so
        /// repeated calls do no extra loading. Each path is folder plus name, e.g.
        /// "Game/UI/PopUps/Prefabs/GameOverPopUp".
        /// </summary>
        public void CreateGameSceneResourcesCache_AllWithoutStoryText()
        {
            CacheGoWithComponent(ref GamePausePopUp_Cached, string.Format("{0}/{1}", kPopupsPrefabsFolderPath, "GamePausePopUp"));
            CacheGoWithComponent(ref GameOverPopUp_Cached, string.Format("{0}/{1}", kPopupsPrefabsFolderPath, "GameOverPopUp"));
            CacheGoWithComponent(ref RateGamePopUp_Cached, string.Format("{0}/{1}", kPopupsPrefabsFolderPath, "RateGamePopUp"));
            CacheGoWithComponent(ref GameTutorialPopUp_Cached, string.Format("{0}/{1}", kPopupsPrefabsFolderPath, "GameTutorialPopUp"));
        }

        // Menu scene
        public void CreateMenuSceneResourcesCache()
        {

        }

        // Stories scene
        public void CreateStoriesSceneResourcesCache()
        {

        }

        // StoryText
        public StoryTextController CreateStoryText(
            EPrefabCreatingType prefabCreatingType = EPrefabCreatingType.CloneFromCacheOrInstantinateNewToCacheAndCloneFromCache)
        {
            // OnlySaveInCache only makes sure the template exists and returns the inactive
            // template itself, not a copy. The default mode also makes sure of it, then returns an
            // active clone under GenericObjectsContainer. Any other value does neither and returns
            // null.
            if (prefabCreatingType == EPrefabCreatingType.OnlySaveInCache
                || prefabCreatingType == EPrefabCreatingType.CloneFromCacheOrInstantinateNewToCacheAndCloneFromCache)
            {
                const string kStoryTextPrefabFileName = "StoryText";
                // Loaded at most once; later calls reuse the same inactive instance.
                if (StoryText_Cached == null)
                {
                    var storyTextPrefabFilePath = string.Format("Game/StoryTexts/{0}", kStoryTextPrefabFileName);
                    var storyTextController = SyroLio.UI.PrefabFactory.InstatiatePrefab(
                        storyTextPrefabFilePath).GetComponent<StoryTextController>();
                    storyTextController.transform.SetParent(
                        this.GoCachedObjsContainer.transform
                        , true);
                    storyTextController.gameObject.SetActive(false);
                    StoryText_Cached = storyTextController;
                }
            }
            if (prefabCreatingType == EPrefabCreatingType.OnlySaveInCache)
            {
                return StoryText_Cached;
            }
            else if (prefabCreatingType == EPrefabCreatingType.CloneFromCacheOrInstantinateNewToCacheAndCloneFromCache)
            {
                var storyTextController = UnityEngine.Object.Instantiate(
                    StoryText_Cached);
                storyTextController.gameObject.SetActive(true);
                storyTextController.transform.SetParent(
                    this.GoParentContainer.transform
                    , true);
                return storyTextController;
            }

            return null;
        }

        /// <summary>
        /// ref lets this write straight into the caller's _Cached field, and an already filled
        /// field ends the method early.
        /// </summary>
        private void CacheGoWithComponent<T>(ref T cachedObj, string prefabFileName)
            where T : UnityEngine.MonoBehaviour
        {
            if (cachedObj != null)
            {
                return;
            }

            cachedObj = SyroLio.UI.PrefabFactory.CreateInstance<T>(prefabFileName);
            cachedObj.transform.SetParent(
                this.GoCachedObjsContainer.transform
                , true);
            cachedObj.gameObject.SetActive(false);
        }

        /// <summary>
        /// Expects one of the _Cached fields filled by the caching methods; the clone is moved
        /// under GenericObjectsContainer before it is activated.
        /// </summary>
        public T CreateObjectWithComponentFromCache<T>(T cachedObj)
            where T : UnityEngine.MonoBehaviour
        {
            var obj = UnityEngine.Object.Instantiate(
                cachedObj);
            obj.transform.SetParent(
                this.GoParentContainer.transform
                , true);
            obj.gameObject.SetActive(true);

            return obj;
        }

        #endregion
    }
}
