/*
 * Swaps two variables of any type through ref parameters and a temporary.
 */
namespace SyroLio.Utils
{
    internal static class SwapElements<T>
    {
        public static void Swap(ref T first, ref T second)
        {
            var dummy = first;
            first = second;
            second = dummy;
        }
    }
}
