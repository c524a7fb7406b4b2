// Stand-in only (no Unity counterpart): lets the host and tests click and drag UI objects.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public static class StandInInput
    {
        // A tap on the object: enter, down, up, click, exit, each sent up the hierarchy to the
        // first object handling it (Button presses onClick). False if inactive.
        public static bool Click(GameObject go)
        {
            if (!Receives(go))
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
