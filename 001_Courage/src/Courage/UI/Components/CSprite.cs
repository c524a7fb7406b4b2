/*
 * Exposes a serialized SpriteRenderer and RectArea through read-only properties; both are assigned
 * in the Inspector.
 */
using UnityEngine;

namespace Courage.UI.Components
{
    public class CSprite : MonoBehaviour, IRectAreaHandler
    {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;
        [SerializeField]
        private RectArea _rectArea;

        public SpriteRenderer SpriteRenderer { get { return _spriteRenderer; } }
        public RectArea RectArea { get { return _rectArea; } }
    }
}
