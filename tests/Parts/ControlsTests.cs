/*
 * Four tests build SyroLio UI controls on bare GameObjects, setting their private fields with Set
 * while the object is inactive, then activating it and stepping frames. They cover ExtendedButton
 * click and long-press timing, ScrollRectPageNavigator paging and tweening, TabNavigator
 * selection, and the collider sizer and SortingLayerSetter.
 */
using System.Collections.Generic;
using SyroLio.UI;
using SyroLio.UI.Controls;
using SyroLio.UI.MonoUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Courage.Tests.Parts
{
    public class ControlsTests : PartsTest
    {
        [Fact]
        public void Extended_button_clicks_and_long_press_after_half_a_second_swallows_the_click()
        {
            // PointerClick and onClick both fire on a click, counted as 1 and 10 so each can be
            // seen in the sum.
            var button = new GameObject("Button").AddComponent<ExtendedButton>();
            int clicks = 0, longPresses = 0;
            button.PointerClick.AddListener(() => clicks++);
            button.LongPress.AddListener((PointerEventData d) => longPresses++);
            button.onClick.AddListener(() => clicks += 10);
            // One frame is run before the first click.
            Run(0.1f);

            Assert.True(StandInInput.Click(button.gameObject));
            // 11 means both listeners ran once.
            Assert.Equal(11, clicks);

            var press = new PointerEventData();
            // The press is held for 0.4 s with no long press yet, then past the half second.
            button.OnPointerDown(press);
            Run(0.4f);
            Assert.Equal(0, longPresses);
            Run(0.2f);
            button.OnPointerUp(press);
            // The click after the long press adds nothing, so clicks stays at 11.
            button.OnPointerClick(press);
            Run(1f);
            Assert.Equal((1, 11), (longPresses, clicks));

            // Leaving the button cancels the press.
            StandInInput.Click(button.gameObject);
            // The plain click above brings clicks to 22. The following press, once exited, fires
            // no long press even after a second.
            button.OnPointerDown(press);
            button.OnPointerExit(press);
            Run(1f);
            Assert.Equal((1, 22), (longPresses, clicks));
        }

        [Fact]
        public void Page_navigator_moves_by_drag_length_and_tweens_onto_the_page()
        {
            // The object stays inactive until the page fields are set, so the navigator reads them
            // when enabled.
            var go = Inactive("Scroll");
            var content = new GameObject("Content", typeof(RectTransform));
            content.transform.SetParent(go.transform, false);
            var navigator = go.AddComponent<ScrollRectPageNavigator>();
            go.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
            Set(navigator, "_pageSize", 300f);
            Set(navigator, "_totalPages", 5);
            Set(navigator, "_startingPage", 1);
            go.SetActive(true);
            var changes = 0;
            navigator.Changed += n => changes++;
            Run(0.1f);
            var rect = (RectTransform)content.transform;
            // Starting on page 1 of 300 px puts the content at -300.
            Assert.Equal(-300f, rect.anchoredPosition.x);
            // The content is sized to 1800 px, six page widths for five pages.
            Assert.Equal(1800f, rect.sizeDelta.x);

            // 37.5 px of drag a page: 100 px to the left is two pages on.
            StandInInput.Drag(go, new Vector2(600, 300), new Vector2(500, 300));
            // The page changes as soon as the drag ends: 100 px at 37.5 px a page gives two pages,
            // from 1 to 3.
            Assert.Equal(3, navigator.PageNumber);
            // The content has followed the drag: -300 minus 100 is -400.
            Assert.Equal(-400f, rect.anchoredPosition.x);
            Run(0.3f);
            // At 0.3 s the tween is still between -1000 and -800, on its way to page 3.
            Assert.InRange(rect.anchoredPosition.x, -1000f, -800f);
            Run(0.5f);
            // It settles at -3 × 300 = -900.
            Assert.Equal(-900f, rect.anchoredPosition.x, 2);
            Assert.Equal(3, navigator.PageNumber);

            // A long drag stops at the last page.
            StandInInput.Drag(go, new Vector2(600, 300), new Vector2(100, 300));
            Run(1f);
            Assert.Equal(4, navigator.PageNumber);
            Assert.Equal(-1200f, rect.anchoredPosition.x, 2);
            // Changed has fired at least three times by this point.
            Assert.True(changes >= 3);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Tab_navigator_keeps_one_view_active()
        {
            // Three Image views sit under the object that gets the TabNavigator.
            var go = Inactive("Tabs");
            var views = new List<MonoBehaviour>();
            for (var i = 0; i < 3; i++)
            {
                var view = new GameObject("View" + i).AddComponent<Image>();
                view.transform.SetParent(go.transform, false);
                views.Add(view);
            }
            var tabs = go.AddComponent<TabNavigator>();
            Set(tabs, "_views", views);
            go.SetActive(true);
            Run(0.1f);
            // Once enabled, only the first view is active.
            Assert.Equal(new[] { true, false, false }, views.ConvertAll(v => v.gameObject.activeSelf));

            // Index 7 is past the end, yet the last view, index 2, becomes the only active one.
            tabs.SelecedIndex = 7;
            Assert.Equal(new[] { false, false, true }, views.ConvertAll(v => v.gameObject.activeSelf));
            // SelectView picks by the view itself and deactivates the others.
            tabs.SelectView(views[1]);
            Assert.Equal(new[] { false, true, false }, views.ConvertAll(v => v.gameObject.activeSelf));
        }

        [Fact]
        public void Collider_follows_rect_and_renderers_take_the_sorting_layer()
        {
            var go = Inactive("Panel");
            // The BoxCollider2D and RectTransform are fetched from the object, not added here.
            var sizer = go.AddComponent<SetBoxCollider2DRectSizeToRectTransformRect>();
            sizer.Collider = go.GetComponent<BoxCollider2D>();
            sizer.RectTransform = go.GetComponent<RectTransform>();
            // A non-zero offset is set first, so the reset to zero can be seen.
            sizer.Collider.offset = new Vector2(3, 3);
            go.SetActive(true);
            // The size is changed after activation, so the collider must follow later changes.
            sizer.RectTransform.sizeDelta = new Vector2(200, 80);
            Run(0.1f);
            Assert.Equal(Vector2.zero, sizer.Collider.offset);
            Assert.Equal(new Vector2(200, 80), sizer.Collider.size);

            var child = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            child.transform.SetParent(go.transform, false);
            // The child is inactive, and it still receives the layer and order.
            child.gameObject.SetActive(false);
            var setter = go.AddComponent<SortingLayerSetter>();
            setter.LayerName = "UI";
            setter.Order = 7;
            setter.ApplySortingLayerToAllChildRenderers();
            Assert.Equal("UI", child.sortingLayerName);
            Assert.Equal(7, child.sortingOrder);
        }
    }
}
