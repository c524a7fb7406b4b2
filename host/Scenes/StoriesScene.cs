// The "Stories" scene: its controller, StoriesView, one page per world (story or locked cover) and the navigation buttons.
using System;
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.Host
{
    public static class StoriesScene
    {
        public static void Build()
        {
            GameObject canvas = Scenes.Node("StoriesCanvas", null, typeof(Canvas));
            var view = canvas.AddComponent<StoriesView>();
            // One CanvasGroup on Pages covers every page, and the view gets it as PagesCGroup.
            GameObject pages = Scenes.Node("Pages", canvas, typeof(CanvasGroup));
            view.PagesCGroup = pages.GetComponent<CanvasGroup>();
            var bossPages = new List<WorldTypeToGo>();
            var stories = new List<WorldTypeToScrollRect>();
            var covers = new List<WorldTypeToGo>();
            // For each world value this makes a page, with a Story scroll view and a Locked cover
            // as its children; a value W gives WPage, WStory and WLocked. All three lists get
            // their entries in enum order.
            foreach (EWorldType world in Enum.GetValues(typeof(EWorldType)))
            {
                GameObject page = Scenes.Node(world + "Page", pages, typeof(Image));
                bossPages.Add(new WorldTypeToGo { WorldType = world, Go = page });
                var story = Scenes.Node(world + "Story", page, typeof(ScrollRect)).GetComponent<ScrollRect>();
                stories.Add(new WorldTypeToScrollRect { WorldType = world, ScrollRect = story });
                covers.Add(new WorldTypeToGo { WorldType = world, Go = Scenes.Node(world + "Locked", page, typeof(Image)) });
            }
            // The view's fields are arrays, so the lists are copied into arrays once they are
            // filled.
            view.BossPages = bossPages.ToArray();
            view.Stories = stories.ToArray();
            view.LockedStoryCovers = covers.ToArray();
            view.BackBtn = Scenes.Button("BackBtn", canvas);
            view.LeftBtn = Scenes.Button("LeftBtn", canvas);
            view.RightBtn = Scenes.Button("RightBtn", canvas);
            // The controller comes last, on its own root object, once the view is complete.
            new GameObject("StoriesSceneController").AddComponent<StoriesSceneController>().View = view;
        }
    }
}
