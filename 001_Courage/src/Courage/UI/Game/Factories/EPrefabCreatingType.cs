/*
 * Two prefab creation modes: OnlySaveInCache is 0 and the clone-from-cache mode is 1.
 */
namespace Courage.UI.Game.Factories
{
    public enum EPrefabCreatingType
    {
        OnlySaveInCache,
        CloneFromCacheOrInstantinateNewToCacheAndCloneFromCache
    }
}
