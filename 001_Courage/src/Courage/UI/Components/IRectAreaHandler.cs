/*
 * Contract for types that expose a RectArea value through a getter.
 */
namespace Courage.UI.Components
{
    public interface IRectAreaHandler
    {
        RectArea RectArea { get; }
    }
}
