/*
 * Five resizing modes, numbered from 0 (DoNotAdjust) to 4 (AdjustWidthAndHeight) by declaration
 * order.
 */
namespace Courage.UI.IndependentCommands
{
    public enum EResizingType
    {
        DoNotAdjust,
        AdjustToFullSize,
        AdjustOnlyWidthAndSaveRatio,
        AdjustOnlyHeightAndSaveRatio,
        AdjustWidthAndHeight
    }
}
