/*
 * Enemy kinds, numbered by declaration order from 0 (Crawling1) to 6 (PuppetBoss).
 */
namespace Courage.Enums.Game.Characters
{
    public enum EEnemyType
    {
        Crawling1,
        Flying1,
        SmallFish,
        GrannyBoss,
        HospitalBoss,
        FishBoss,
        PuppetBoss
    }
}
