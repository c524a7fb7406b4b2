/*
 * Holds the default and animated blood line and blood pack objects that
 * HospitalBossEnemyController swaps as weak points die. It has three blood lines and two packs.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.HospitalBossEnemy
{
    public class HospitalBossEnemyView : BossEnemyView
    {
        public GameObject BloodLine1Default;
        public GameObject BloodLine1Animated;

        public GameObject BloodLine2Default;
        public GameObject BloodLine2Animated;

        public GameObject BloodLine3Default;
        public GameObject BloodLine3Animated;
        
        public GameObject BloodPack1Default;
        public GameObject BloodPack1Animated;

        public GameObject BloodPack2Default;
        public GameObject BloodPack2Animated;

        /// <summary>
        /// After the base caching, each of the five animated objects is switched on and then off,
        /// so all of them end inactive. The default objects stay as they are.
        /// </summary>
        public override void ShowAndHideViewsForCaching()
        {
            base.ShowAndHideViewsForCaching();

            BloodLine1Animated.SetActive(true);
            BloodLine2Animated.SetActive(true);
            BloodLine3Animated.SetActive(true);
            BloodPack1Animated.SetActive(true);
            BloodPack2Animated.SetActive(true);

            BloodLine1Animated.SetActive(false);
            BloodLine2Animated.SetActive(false);
            BloodLine3Animated.SetActive(false);
            BloodPack1Animated.SetActive(false);
            BloodPack2Animated.SetActive(false);
        }
    }
}
