/*
 * Two game-over outcomes with implicit values: GirlDied is 0 and GirlWin is 1.
 */
namespace Courage.UI.Game.States
{
    public enum EGameOverType
    {
        GirlDied,
        GirlWin
    }
}
