using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        /// <summary>
        /// Static, so an action queued through any instance runs in whichever instance updates
        /// first.
        /// </summary>
        private static readonly Queue<System.Action> executeOnMainThreadQueue = new Queue<System.Action>();

        public void executeOnMainThread(System.Action action)
        {
            lock (executeOnMainThreadQueue)
                executeOnMainThreadQueue.Enqueue(action);
        }

        public void Update()
        {
            // Drains the whole queue, including actions enqueued while draining. The lock keeps
            // native threads from enqueuing while the main thread dequeues.
            lock (executeOnMainThreadQueue)
                while (executeOnMainThreadQueue.Count > 0)
                {
                    executeOnMainThreadQueue.Dequeue().Invoke();
                }
        }

        public void removeFromParent()
        {
            Destroy(this);
        }
    }
}
