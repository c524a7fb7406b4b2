/*
 * Scales an object every LateUpdate so its sprite covers the orthographic camera's view, and can
 * also center it on the camera's x and y. AdjustSize reads the sprite's size at scale one and
 * works out the visible world width and height from the camera and the screen. It then writes a
 * per-axis or a uniform scale, depending on ResizingType. Awake copies optional parameters over
 * the public fields.
 */
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.IndependentCommands
{
    public class ResizeSpriteRendererToOrtoCameraSizeCommand : StateCommand<ResizeSpriteRendererToOrtoCameraSizeCommand.ParamsClass>
    {
        /// <summary>
        /// Камера соотношение которой необходимо обеспечить
        /// </summary>
        public Camera targetCamera;
        public SpriteRenderer spriteRenderer;

        /// <summary>
        /// DoNotAdjust skips scaling only; the position step in ApplyResizing still runs.
        /// </summary>
        public EResizingType ResizingType;

        public bool IsApplyCamera2DPosition = true;

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            if (Params != null)
            {
                targetCamera = Params.TargetCamera;
                spriteRenderer = Params.SpriteRenderer;
                IsApplyCamera2DPosition = Params.IsApplyCamera2DPosition;
                ResizingType = Params.ResizingType;
            }
        }

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();

            ApplyResizing();
        }

        public void ApplyResizing()
        {
            if (targetCamera == null || spriteRenderer == null)
            {
                return;
            }

            if (ResizingType != EResizingType.DoNotAdjust)
            {
                AdjustSize();
            }

            if (IsApplyCamera2DPosition)
            {
                // Only x and y follow the camera; z is kept so the object's depth does not change.
                transform.position = new Vector3(targetCamera.transform.position.x, targetCamera.transform.position.y, transform.position.z);
            }
        }

        private void AdjustSize()
        {
            spriteRenderer.transform.localScale = new Vector3(1, 1, 1);
            float referenceSpriteWidth = spriteRenderer.sprite.bounds.size.x;
            float referenceSpriteHeight = spriteRenderer.sprite.bounds.size.y;

            // An orthographic camera shows twice its size vertically, and the width scales that by
            // the screen aspect. Example: size 5 on a 1920 by 1080 screen gives height 10 and
            // width about 17.78.
            float height = targetCamera.orthographicSize * 2;
            float width = height / Screen.height * Screen.width;

            if (ResizingType == EResizingType.AdjustToFullSize || ResizingType == EResizingType.AdjustWidthAndHeight)
            {
                // Stretches each axis on its own, so the sprite's ratio can change: a 4 by 2
                // sprite in the example view gets scale (4.44, 5).
                transform.localScale = new Vector3(width / referenceSpriteWidth, height / referenceSpriteHeight, transform.localScale.z);
            }
            else if (ResizingType == EResizingType.AdjustOnlyWidthAndSaveRatio)
            {
                // A uniform scale from the width alone: the same sprite gets (4.44, 4.44) and is
                // 8.89 high, short of the 10-unit view.
                transform.localScale = new Vector3(width / referenceSpriteWidth, width / referenceSpriteWidth, transform.localScale.z);
            }
            else if (ResizingType == EResizingType.AdjustOnlyHeightAndSaveRatio)
            {
                // A uniform scale from the height alone: (5, 5), making the sprite 20 wide, wider
                // than the 17.78 view.
                transform.localScale = new Vector3(height / referenceSpriteHeight, height / referenceSpriteHeight, transform.localScale.z);
            }
        }

        #region Nested Types

        public class ParamsClass
        {
            public readonly Camera TargetCamera;
            public readonly SpriteRenderer SpriteRenderer;

            public readonly bool IsApplyCamera2DPosition;

            public readonly EResizingType ResizingType;

            public ParamsClass(Camera targetCamera
                , SpriteRenderer spriteRenderer
                , bool isApplyCamera2DPosition
                , EResizingType resizingType)
            {
                TargetCamera = targetCamera;
                SpriteRenderer = spriteRenderer;

                IsApplyCamera2DPosition = isApplyCamera2DPosition;

                ResizingType = resizingType;
            }
        }

        #endregion
    }
}
