/*
 * World kinds, implicitly numbered 0 (Granny) through 3 (Hospital) in declaration order.
 */
namespace Courage.Enums.Game
{
    public enum EWorldType
    {
        Granny,
        Fish,
        Puppet,
        Hospital
    }
}
