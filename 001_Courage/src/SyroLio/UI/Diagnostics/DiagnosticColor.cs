/*
 * Two diagnostic colours with implicit values: Blue is 0 and White is 1.
 */
namespace SyroLio.UI.Diagnostics
{
    public enum DiagnosticColor
    {
        Blue,
        White
    }
}
