/// <summary>
/// Log channels for MonoLog; All lets every channel through.
/// </summary>
public enum MonoLogChannel
{
    Exceptions,
    Core,
    UI,
    Configs,
    Test,
    All
}
