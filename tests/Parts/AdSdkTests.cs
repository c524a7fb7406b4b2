/*
 * Checks that AdHandler.executeOnMainThread queues work from other threads until the next frame.
 */
using System;
using System.Threading.Tasks;
using AudienceNetwork;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Parts
{
    public class AdSdkTests : PartsTest
    {
        [Fact]
        public void Sdk_callbacks_from_java_threads_run_on_the_main_thread()
        {
            var handler = new GameObject("AdHandler").AddComponent<AdHandler>();
            int main = Environment.CurrentManagedThreadId, ranOn = 0, nested = 0;
            // Wait returns once the queuing call has finished, before the queued action has run.
            Task.Run(() => handler.executeOnMainThread(() =>
            {
                ranOn = Environment.CurrentManagedThreadId;
                handler.executeOnMainThread(() => nested++);
            })).Wait();
            // ranOn is still 0, so the action was queued, not run inline.
            Assert.Equal(0, ranOn);
            Frames.Step(0.05f);
            // The inner call, made on the main thread, has also run by the end of the same frame.
            Assert.Equal((main, 1), (ranOn, nested));
        }
    }
}
