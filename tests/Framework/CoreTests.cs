using System;
using System.Collections.Generic;
using Courage.Configs;
using Courage.Enums.Game;
using SyroLio.Core;
using SyroLio.Data;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Framework
{
    public sealed class CoreTests : EngineTest
    {
        sealed class Single : MonoSingleton<Single>
        {
            public int Inits;
            protected override void Init() { Inits++; }
        }

        [Fact]
        public void MonoSingleton_IsCreatedOnceUnderTheMGObject()
        {
            var single = Single.Instance;
            Assert.Same(single, Single.Instance);
            Assert.Equal(1, single.Inits);
            Assert.Equal("MG", single.transform.parent.name);
        }

        [Fact]
        public void MonoSingleton_ReusesOneInTheSceneAndIsMadeAgainAfterDestroy()
        {
            var placed = new GameObject("placed").AddComponent<Single>();
            Assert.Same(placed, Single.Instance);
            UnityEngine.Object.Destroy(placed.gameObject);
            Run(0.1f);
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
                Seen.Add(observable.IsChanged);
                if (Leaves)
                    observable.RemoveObserver(this);
            }
        }

        [Fact]
        public void Observable_NotifiesEveryObserverWhileChanged()
        {
            var model = new Model();
            Watcher a = new Watcher(), b = new Watcher();
            model.AddObserver(a);
            model.AddObserver(b);
            model.SetChangedAndCommit();
            Assert.Equal(new[] { true }, a.Seen);
            Assert.Equal(new[] { true }, b.Seen);
            Assert.False(model.IsChanged);
        }

        [Fact]
        public void Observable_ObserverLeavingDuringNotificationSkipsNoOther()
        {
            var model = new Model();
            Watcher first = new Watcher(), leaving = new Watcher { Leaves = true }, last = new Watcher();
            model.AddObserver(first);
            model.AddObserver(leaving);
            model.AddObserver(last);
            model.SetChanged();
            model.SetChanged();
            Assert.Equal((2, 1, 2), (first.Seen.Count, leaving.Seen.Count, last.Seen.Count));
        }

        [Fact]
        public void Config_SavedIsLoadedBack()
        {
            const string name = AppSettingsSavableConfig.kFileName;
            Assert.False(AppSettingsSavableConfig.IsExistsWithSubfolder(StorageType.Documents, "Configs", name));
            new AppSettingsSavableConfig { SoundOn = false }.SaveWithSubfolder(StorageType.Documents, "Configs");
            Assert.True(AppSettingsSavableConfig.IsExistsWithSubfolder(StorageType.Documents, "Configs", name));
            var loaded = AppSettingsSavableConfig.LoadWithSubfolder(StorageType.Documents, "Configs", name);
            Assert.False(loaded.SoundOn);
            Assert.True(loaded.MusicOn);
        }

        [Fact]
        public void Config_LoadedListReplacesTheConstructorsList()
        {
            var saved = new GameSettingsStaticConfig { WorldsOrderList = new List<EWorldType> { EWorldType.Puppet } };
            saved.SaveWithSubfolder(StorageType.Documents, "Static");
            var loaded = GameSettingsStaticConfig.LoadWithSubfolder(StorageType.Documents, "Static", GameSettingsStaticConfig.kFileName);
            Assert.Equal(new[] { EWorldType.Puppet }, loaded.WorldsOrderList);
        }
    }

    public sealed class MonoLogTests : EngineTest
    {
        public MonoLogTests()
        {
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
            Assert.Equal(new[] { "Exception: boom", "[UI]: failed", "[UI]: all" }, Logs);
        }
    }
}
