namespace SyroLio.Core
{
    /// <summary>
    /// Non-generic base of MonoSingleton&lt;T&gt;.
    /// </summary>
    public abstract class MonoSingleton : MGMonoBehaviour
    {
    }
}
