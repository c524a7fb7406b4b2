using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
    /// <summary>
    /// Passes its target to every responder's result (FireResponse) or fault (FireFault), in the
    /// order they were added.
    /// </summary>
    public class AsyncToken<T>
    {
        private readonly T _target;
        private readonly List<Responder<T>> _responders = new List<Responder<T>>();

        public AsyncToken(T target)
        {
            _target = target;
        }

        public void AddResponder(Responder<T> responder)
        {
            _responders.Add(responder);
        }

        public void AddResponder(Action<T> result)
        {
            AddResponder(new Responder<T>(result));
        }

        public void FireResponse()
        {
            foreach (var responder in _responders.ToArray())
            {
                if (responder.result != null)
                    responder.result(_target);
            }
        }

        public void FireFault()
        {
            foreach (var responder in _responders.ToArray())
            {
                if (responder.fault != null)
                    responder.fault(_target);
            }
        }
    }

    /// <summary>
    /// Re-fires the source command's token as a token of the derived command type.
    /// </summary>
    public class AsyncTokenAdapter<TSource, TTarget> : AsyncToken<TTarget>
        where TSource : MonoCommand<TSource>, new()
        where TTarget : TSource
    {
        public AsyncTokenAdapter(TSource source)
            : base((TTarget)source)
        {
            source.AsyncToken.AddResponder(new Responder<TSource>(s => FireResponse(), s => FireFault()));
        }
    }
}
