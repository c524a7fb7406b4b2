using System;
using Courage.Enums.Game;
using DG.Tweening;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Menu
{
    /// <summary>
    /// One page per boss; the page shows the boss's story once it is unlocked (the boss beaten),
    /// else the locked cover. The arrows hide at the ends of the list.
    /// </summary>
    public sealed class StoriesView : MGComponent
    {
        private const float kHalfSwitchDuration = 0.2f;

        public Button BackBtn;
        public Button LeftBtn;
        public Button RightBtn;
        public CanvasGroup PagesCGroup;
        public WorldTypeToGo[] BossPages;
        public WorldTypeToScrollRect[] Stories;
        public WorldTypeToGo[] LockedStoryCovers;

        private Tweener _switchTweener;

        public void UpdateViewsForBoss_Instantly(EWorldType boss)
        {
            bool isUnlocked = AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[boss];
            foreach (WorldTypeToGo page in BossPages)
            {
                page.Go.SetActive(page.WorldType == boss);
            }
            foreach (WorldTypeToScrollRect story in Stories)
            {
                story.ScrollRect.gameObject.SetActive(story.WorldType == boss && isUnlocked);
            }
            foreach (WorldTypeToGo cover in LockedStoryCovers)
            {
                cover.Go.SetActive(cover.WorldType == boss && !isUnlocked);
            }
        }

        /// <summary>
        /// Fades the pages out, switches them, and fades them back in; a newer switch replaces
        /// one still running.
        /// </summary>
        public void UpdateViewsForBoss_Animated(EWorldType boss)
        {
            if (_switchTweener != null)
            {
                _switchTweener.Kill();
            }
            _switchTweener = PagesCGroup.DOFade(0, kHalfSwitchDuration).OnComplete(() =>
            {
                UpdateViewsForBoss_Instantly(boss);
                _switchTweener = PagesCGroup.DOFade(1, kHalfSwitchDuration);
            });
        }

        public void UpdateNavigationBtns(bool leftEnabled, bool rightEnabled)
        {
            LeftBtn.gameObject.SetActive(leftEnabled);
            RightBtn.gameObject.SetActive(rightEnabled);
        }
    }

    /// <summary>
    /// Serializable so the pairing can be set in the Inspector.
    /// </summary>
    [Serializable]
    public class WorldTypeToScrollRect
    {
        public EWorldType WorldType;
        public ScrollRect ScrollRect;
    }

    [Serializable]
    public class WorldTypeToGo
    {
        public EWorldType WorldType;
        public GameObject Go;
    }
}
