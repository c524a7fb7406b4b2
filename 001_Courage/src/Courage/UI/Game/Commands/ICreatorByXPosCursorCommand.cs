/*
 * Contract for a float X position, PosXCreationCursor, that can be read and written.
 */
namespace Courage.UI.Game.Commands
{
    public interface ICreatorByXPosCursorCommand
    {
        float PosXCreationCursor { get; set; }
    }
}
