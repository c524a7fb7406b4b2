/*
 * Keeps a 2D box collider centred on its object and resized every frame to the RectTransform's
 * rect, so layout changes reach the collider. Both fields must be assigned, since RequireComponent
 * does not fill them.
 */
using UnityEngine;

namespace SyroLio.UI.MonoUtils
{
    [RequireComponent(typeof(BoxCollider2D), typeof(RectTransform))]
    public class SetBoxCollider2DRectSizeToRectTransformRect : MonoBehaviour
    {
        public BoxCollider2D Collider;
        public RectTransform RectTransform;

        private void Awake()
        {
            Collider.offset = new Vector2(0, 0);
        }

        private void Update()
        {
            Collider.size = new Vector2(RectTransform.rect.width, RectTransform.rect.height);
        }
    }
}
