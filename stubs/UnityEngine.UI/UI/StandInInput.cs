// Stand-in only (no Unity counterpart): lets the host and tests click and drag UI objects.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public static class StandInInput
    {
        // A tap on the object: enter, down, up, click, exit, each sent up the hierarchy to the
        // first object handling it (Button presses onClick). False if inactive or covered.
        public static bool Click(GameObject go)
        {
            if (!Receives(go) || CoveredBy(go) != null)
            {
                return false;
            }

            var p = (Vector2)go.transform.position;
            var data = new PointerEventData { position = p };
            Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            var clicked = Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
            return clicked;
        }

        // Active, and under no CanvasGroup that stops raycasts (the raycaster skips those).
        public static bool Receives(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }

            for (var t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return false;
                }
            }

            return true;
        }

        // What the graphic raycaster would hit at the object's position instead of it: the topmost
        // active, enabled raycast target drawn above it (later in the same canvas, or in a canvas
        // sorted above), not one of its own children, whose rect holds that position and which no
        // CanvasGroup or ICanvasRaycastFilter lets through. Null if none.
        public static Graphic CoveredBy(GameObject go)
        {
            Vector2 point = go.transform.position;
            Graphic top = null;
            foreach (var graphic in Object.FindObjectsOfType<Graphic>())
            {
                var t = graphic.transform;
                if (graphic.enabled && graphic.raycastTarget && !IsUnder(t, go.transform) && Holds(graphic, point)
                    && Above(t, go.transform) && (top == null || Above(t, top.transform)))
                {
                    top = graphic;
                }
            }

            return top;
        }

        private static bool IsUnder(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.m_Parent)
            {
                if (t == ancestor)
                {
                    return true;
                }
            }

            return false;
        }

        // The graphic's rect holds the point and, up its hierarchy, nothing lets the raycast through.
        private static bool Holds(Graphic graphic, Vector2 point)
        {
            var rt = graphic.transform as RectTransform;
            if (rt == null)
            {
                return false;
            }

            Rect r = rt.rect;
            Vector3 a = rt.TransformPoint(new Vector3(r.xMin, r.yMin, 0f)), b = rt.TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            if (point.x < Math.Min(a.x, b.x) || point.x >= Math.Max(a.x, b.x) || point.y < Math.Min(a.y, b.y) || point.y >= Math.Max(a.y, b.y))
            {
                return false;
            }

            if (!Receives(graphic.gameObject))
            {
                return false;
            }

            for (var t = graphic.transform; t != null; t = t.m_Parent)
            {
                foreach (var filter in t.GetComponents<ICanvasRaycastFilter>())
                {
                    if ((filter as Behaviour)?.enabled != false && !filter.IsRaycastLocationValid(point, null))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // Drawn after: in a root canvas sorted above, or later in the hierarchy of the same one.
        private static bool Above(Transform a, Transform b)
        {
            Canvas ca = RootCanvas(a), cb = RootCanvas(b);
            if (ca == null || cb == null)
            {
                return false;
            }

            if (ca != cb)
            {
                return ca.sortingOrder > cb.sortingOrder;
            }

            List<int> pa = Path(a), pb = Path(b);
            for (var i = 0; i < Math.Min(pa.Count, pb.Count); i++)
            {
                if (pa[i] != pb[i])
                {
                    return pa[i] > pb[i];
                }
            }

            return pa.Count > pb.Count;
        }

        private static Canvas RootCanvas(Transform t)
        {
            Canvas root = null;
            for (; t != null; t = t.m_Parent)
            {
                root = t.GetComponent<Canvas>() ?? root;
            }

            return root;
        }

        // Sibling indices from the top of the hierarchy down to t.
        private static List<int> Path(Transform t)
        {
            var path = new List<int>();
            for (; t.m_Parent != null; t = t.m_Parent)
            {
                path.Insert(0, t.m_Parent.m_Children.IndexOf(t));
            }

            return path;
        }

        // A drag from one screen point to another in the given number of moves.
        public static bool Drag(GameObject go, Vector2 from, Vector2 to, int steps = 5)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }

            var data = new PointerEventData { position = from };
            var dragged = Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            for (var i = 1; i <= steps; i++)
            {
                data.position = Vector2.Lerp(from, to, (float)i / steps);
                Send<IDragHandler>(go, h => h.OnDrag(data));
            }

            Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
            return dragged;
        }

        // Like the event system: the first object from go upward with an enabled handler gets the
        // event on all its handler components.
        private static bool Send<T>(GameObject go, Action<T> handler) where T : class, IEventSystemHandler
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var sent = false;
                foreach (var component in t.gameObject.GetComponents<Component>())
                {
                    var behaviour = component as Behaviour;
                    if (component is T target && (behaviour == null || behaviour.isActiveAndEnabled))
                    {
                        handler(target);
                        sent = true;
                    }
                }

                if (sent)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
