/*
 * Tests the UI layer: PrefabFactory given a missing path, a pool of MonoBehaviours that grows and
 * releases, and UIManager loading a scene whose controller start is held back by a trigger
 * attribute. Pop-ups are opened from a cached copy to check that a Singletone pop-up closes its
 * open copy and that a newly opened pop-up sorts above the newest one.
 */
using System;
using Courage.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Courage.Tests.Framework
{
    public sealed class UITests : EngineTest
    {
        const string StairsPath = "WorldsAttributes/AllWorlds/Prefabs/Stairs";

        [Fact]
        public void PrefabFactory_MissingPathWarnsAndGivesNull()
        {
            // A missing path gives null and a Core warning, and it must not log an error.
            Assert.Null(PrefabFactory.CreateInstance<AppView>("No/Such"));
            Assert.Contains(Logs, log => log.EndsWith("[Core]: Not found prefab by path No/Such"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void Pool_GrowsWhenEmptyAndReleasePoolDestroysIdleUnits()
        {
            var pool = new PoolOfMonoBehaviours<CSprite>();
            // The pool starts with one unit; taking a second one makes it grow to a capacity of 2.
            pool.InitializePoolOfMonoBehaviours(1, "Decorations", StairsPath);
            var kept = pool.Create();
            // Detaching kept from the pool's container means ReleasePool destroys only grown,
            // which went back idle.
            kept.transform.SetParent(null);
            var grown = pool.Create();
            Assert.NotSame(kept, grown);
            Assert.Equal((2, 2), (pool.PoolCapacity, pool.ActiveCount));
            pool.Release(grown);
            pool.ReleasePool();
            Run(0.1f);
            Assert.True(grown == null);
            Assert.True(kept != null);
        }

        [AttributeUsage(AttributeTargets.Class)]
        sealed class HoldTrigger : UIControllerTriggerAttribute
        {
            /// <summary>
            /// Holds the trigger that started last, so the test can finish it by hand and watch the
            /// controller before OnStart runs.
            /// </summary>
            public static HoldTrigger Held;

            public override void OnControllerStart(UIController controller) { Held = this; }

            public void Release() { FinishTrigger(); }
        }

        [UISceneName("FrameworkTestScene"), HoldTrigger]
        sealed class TestScene : UISceneController
        {
            public object[] Args;

            protected override void OnStart(object[] args) { Args = args; }
        }

        [Fact]
        public void UIManager_LoadsASceneAndStartsItsControllerWithArgsAfterItsTrigger()
        {
            SceneManager.Register("FrameworkTestScene", () => new GameObject("scene").AddComponent<TestScene>());
            UIManager.Load(typeof(TestScene), new object[] { 5 });
            Run(0.2f);
            var scene = (TestScene)UIManager.CurrentSceneController;
            // While the trigger is held the controller has not started; Release finishes the
            // trigger and OnStart receives the arguments at once.
            Assert.Null(scene.Args);
            HoldTrigger.Held.Release();
            Assert.Equal(new object[] { 5 }, scene.Args);
            Assert.Empty(Errors);
        }

        [Fact]
        public void UIManager_LoadWithoutSceneNameThrows()
        {
            // The bare base controller carries no UISceneName, so Load throws.
            Assert.Throws<Exception>(() => UIManager.Load(typeof(UISceneController)));
        }

        [Singletone]
        sealed class OnlyPopUp : UIPopUpController { }

        // A cached pop-up as GenericFactory keeps one: inactive, with its canvas; and the pop-up camera it looks for.
        static T Cached<T>() where T : UIPopUpController
        {
            if (UnityEngine.Object.FindObjectOfType<PopUpCamera>() == null)
                new GameObject("popup camera").AddComponent<Camera>().gameObject.AddComponent<PopUpCamera>();
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.AddComponent<Canvas>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void PopUp_SingletoneClosesItsOpenCopy()
        {
            var cached = Cached<OnlyPopUp>();
            var first = UIManager.OpenPopUpFromCachedPopUp(cached);
            var second = UIManager.OpenPopUpFromCachedPopUp(cached);
            Run(0.1f);
            // Opening a second copy of the Singletone pop-up closes the first, which compares null
            // after a frame.
            Assert.True(first == null);
            Assert.True(second != null);
        }

        sealed class PlainPopUp : UIPopUpController { }

        // A pop-up opened after an older one closed draws above the newest still open.
        [Fact]
        public void PopUp_OpenedAfterAnOlderClosedDrawsAboveTheNewest()
        {
            var cached = Cached<PlainPopUp>();
            var older = UIManager.OpenPopUpFromCachedPopUp(cached);
            var newest = UIManager.OpenPopUpFromCachedPopUp(cached);
            // Closing older leaves newest open, and the next pop-up must sort above newest rather
            // than take older's place.
            UIManager.ClosePopUp(older);
            var opened = UIManager.OpenPopUpFromCachedPopUp(cached);
            Assert.True(opened.PopUpCanvas.sortingOrder > newest.PopUpCanvas.sortingOrder);
        }
    }
}
