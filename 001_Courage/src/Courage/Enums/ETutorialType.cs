/*
 * Tutorial kinds; with no explicit values, GameBegin is 0 and FirsBossAttack is 3.
 */
namespace Courage.Enums
{
    public enum ETutorialType
    {
        GameBegin,
        FirsCrawling,
        FirsBoss,
        FirsBossAttack
    }
}
