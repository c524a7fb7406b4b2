/*
 * Declares an empty class with no fields or methods.
 */
namespace Source.Courage.UI.Components
{
    public class IRectAreaContainer
    {
    }
}
