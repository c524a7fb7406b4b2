using System;

/// <summary>
/// Extension методы для Action.
/// </summary>
public static class ActionUtils
{
    /// <summary>
    /// Безопасно вызывает делегат, обходя проблемы с Action == null.
    /// </summary>
    /// <param name="invocationTarget">Invocation target.</param>
    public static void SafeInvoke(this Action invocationTarget) 
    {
        // The parameter holds its own copy of the delegate reference, so it cannot turn null
        // between the check and the call. Exceptions from subscribers still propagate.
        if (invocationTarget != null)
            invocationTarget();
    }

    /// <summary>
    /// Безопасно вызывает делегат, обходя проблемы с Action == null.
    /// </summary>
    /// <param name="invocationTarget">Invocation target.</param>
    /// <param name="arg">Argument.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static void SafeInvoke<T>(this Action<T> invocationTarget, T arg)
    {
        // Same null check with one argument. The argument is passed through as given, null
        // included.
        if (invocationTarget != null)
            invocationTarget(arg);
    }

    /// <summary>
    /// Безопасно вызывает делегат, обходя проблемы с Action == null.
    /// </summary>
    /// <param name="invocationTarget">Invocation target.</param>
    /// <param name="arg1">Argument.</param>
    /// <param name="arg2">Argument.</param>
    /// <typeparam name="T1">The 1st type parameter.</typeparam>
    /// <typeparam name="T2">The 2nd type parameter.</typeparam>
    public static void SafeInvoke<T1, T2>(this Action<T1, T2> invocationTarget, T1 arg1, T2 arg2)
    {
        // Same null check with two arguments.
        if (invocationTarget != null)
            invocationTarget(arg1, arg2);
    }

    /// <summary>
    /// Безопасно вызывает делегат, обходя проблемы с Action == null.
    /// </summary>
    /// <typeparam name="T1">The 1st type parameter.</typeparam>
    /// <typeparam name="T2">The 2nd type parameter.</typeparam>
    /// <typeparam name="T3">The 3rd type parameter.</typeparam>
    public static void SafeInvoke<T1, T2, T3>(this Action<T1, T2, T3> invocationTarget, T1 arg1, T2 arg2, T3 arg3)
    {
        // Same null check with three arguments.
        if (invocationTarget != null)
            invocationTarget(arg1, arg2, arg3);
    }
}
