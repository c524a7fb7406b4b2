/*
 * Builds a world-space rectangle from LocalRect, treating its x and y as the local center.
 * Example: transform at (10,0), scale 2, no rotation, LocalRect (1,2,4,2) gives center (12,4),
 * size (8,4), so x 8 and y 2.
 */
using UnityEngine;

namespace Courage.UI.Components
{
    public class RectArea : MonoBehaviour
    {
        public Rect LocalRect;

        public Rect WorldRect
        {
            get
            {
                Rect worldRect = LocalRect;
                worldRect.size = Vector2.Scale(worldRect.size, new Vector2(transform.lossyScale.x, transform.lossyScale.y));
                worldRect.center = Vector2.zero + new Vector2(LocalRect.x, LocalRect.y);
                worldRect.center = transform.TransformPoint(worldRect.center);
                return worldRect;
            }
        }
    }
}
