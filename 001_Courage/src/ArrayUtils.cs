/*
 * Yields an array's elements last to first by pushing them onto a stack.
 */
using System.Collections.Generic;

public static class ArrayUtils
{
    public static IEnumerable<T> Reverse<T>(this T[] input)
    {
        return new Stack<T>(input);
    }
}
