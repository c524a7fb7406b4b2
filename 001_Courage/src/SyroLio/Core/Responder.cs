/*
 * Pairs a result callback with an optional fault callback of the same argument type; the
 * one-argument constructor leaves fault null.
 */
using System;

namespace SyroLio.Core
{
    public class Responder<T>
    {
        public readonly Action<T> result;
        public readonly Action<T> fault;

        public Responder(Action<T> result, Action<T> fault)
        {
            this.result = result;
            this.fault = fault;
        }

        public Responder(Action<T> result)
        {
            this.result = result;
        }
    }
}
