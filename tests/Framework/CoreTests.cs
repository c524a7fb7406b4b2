/*
 * Checks core framework pieces. MonoSingleton must return an instance already placed in the scene
 * and create a new one after that instance is destroyed. An Observable must reach every observer
 * even when one unsubscribes during notification, and a commit must clear the change flag. MonoLog
 * must print only the channels listed, except for warnings and the catch-all channels.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Framework
{
    public sealed class CoreTests : EngineTest
    {
        sealed class Single : MonoSingleton<Single> { }

        [Fact]
        public void MonoSingleton_ReusesOneInTheSceneAndIsMadeAgainAfterDestroy()
        {
            var placed = new GameObject("placed").AddComponent<Single>();
            Assert.Same(placed, Single.Instance);
            UnityEngine.Object.Destroy(placed.gameObject);
            Run(0.1f);
            // Once the placed instance is destroyed, Instance hands back a new object rather than
            // null.
            Assert.True(Single.Instance != null);
            Assert.NotSame(placed, Single.Instance);
        }

        sealed class Model : Observable { }

        sealed class Watcher : IObserver
        {
            public readonly List<bool> Seen = new List<bool>();
            public bool Leaves;

            public void OnObjectChanged(Observable observable)
            {
                // Records IsChanged at the moment of notification; with Leaves set, it
                // unsubscribes from inside the callback, so the notifying loop sees its list
                // shrink.
                Seen.Add(observable.IsChanged);
                if (Leaves)
                    observable.RemoveObserver(this);
            }
        }

        // Each change reaches every observer, also when one leaves while notified; a commit clears the change after.
        [Fact]
        public void Observable_NotifiesEveryObserverWhileChangedEvenIfOneLeaves()
        {
            var model = new Model();
            Watcher first = new Watcher(), leaving = new Watcher { Leaves = true }, last = new Watcher();
            model.AddObserver(first);
            model.AddObserver(leaving);
            model.AddObserver(last);
            model.SetChanged();
            // Two notifications: leaving sees only the first because it left during it, yet last
            // still gets both, and the commit leaves IsChanged false.
            model.SetChangedAndCommit();
            Assert.Equal(new[] { true, true }, first.Seen);
            Assert.Equal(new[] { true }, leaving.Seen);
            Assert.Equal(new[] { true, true }, last.Seen);
            Assert.False(model.IsChanged);
        }
    }

    public sealed class MonoLogTests : EngineTest
    {
        public MonoLogTests()
        {
            // Clears the static state left by other tests, so lines print as "[Channel]: text"
            // with no header or time.
            MonoLog.Header = string.Empty;
            MonoLog.IsUseTimeFormat = false;
            MonoLog.Channels.Clear();
            // MonoLog rebuilds its channel names only when their count changes: this log resyncs them.
            MonoLog.Log(MonoLogChannel.Core, string.Empty);
        }

        [Fact]
        public void MonoLog_PrintsOnlyListedChannelsAndEveryWarning()
        {
            MonoLog.Channels.Add(MonoLogChannel.Core);
            MonoLog.Log(MonoLogChannel.Core, "kept");
            MonoLog.Log(MonoLogChannel.UI, "dropped");
            MonoLog.LogWarning(MonoLogChannel.UI, "warned");
            // Warnings print even for a channel not in the list.
            Assert.Equal(new[] { "[Core]: kept", "[UI]: warned" }, Logs);
        }

        [Fact]
        public void MonoLog_CatchAllChannelsLetOtherChannelsThrough()
        {
            MonoLog.Channels.Add(MonoLogChannel.Exceptions);
            MonoLog.Log(MonoLogChannel.UI, "dropped");
            MonoLog.Log(MonoLogChannel.UI, "failed", new Exception("boom"));
            MonoLog.Channels.Add(MonoLogChannel.All);
            MonoLog.Log(MonoLogChannel.UI, "all");
            // The Exceptions channel lets the exception through, printed before its message;
            // adding All lets every channel through.
            Assert.Equal(new[] { "Exception: boom", "[UI]: failed", "[UI]: all" }, Logs);
        }
    }
}
