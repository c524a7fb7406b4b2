/*
 * Two wallpaper states with implicit values: HoleOpen is 0 and HoleClose is 1.
 */
namespace Courage.Enums.Game.WorldDecorations
{
    public enum EBrokenWallpaperType
    {
        HoleOpen,
        HoleClose
    }
}
