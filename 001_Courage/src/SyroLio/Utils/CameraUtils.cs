using UnityEngine;

namespace SyroLio.Utils
{
    /// <summary>
    /// Хелпер для работы с камерой
    /// </summary>
	public static class CameraUtils
    {
        /// <summary>
        /// Получает прямоугольник камеры в мировых координатах
        /// </summary>
        public static Rect GetWorldCameraRect(this Camera camera)
        {
            // Scales the normalized viewport size by the orthographic extent. With size 5 and
            // aspect 1.6, a full viewport gives 16 × 10 world units.
            Rect rect = camera.rect;
            rect.width  *= 2f * camera.orthographicSize * camera.aspect;
            rect.height *= 2f * camera.orthographicSize;
            // Centred on the camera position with z dropped. The viewport offsets do not affect
            // the result.
            rect.center = camera.transform.position;
            return rect;
        }

        /// <summary>
        /// Проверяет, находится ли элемент в границах экрана
        /// </summary>
        /// <param name="rect">Прямоугольник DisplayArea.</param>
        /// <param name="camera">Камера.</param>
        public static bool IsRectInCameraScope(Rect rect, Camera camera)
        {
            return IsRectInCameraScope(rect, GetWorldCameraRect(camera));
        } 
        
        /// <summary>
        /// Проверяет, находится ли элемент в границах переданного прямоугольника
        /// </summary>
        /// <param name="rect">Прямоугольник DisplayArea.</param>
        /// <param name="worldCameraRect">Прямоугольник камеры в мировых координатах.</param>
        public static bool IsRectInCameraScope(Rect rect, Rect worldCameraRect)
        {
            // In scope means overlapping on both axes; it does not require full containment.
            if (IsRectInHorizontalScopeOfOtherRect(rect, worldCameraRect) 
                && IsRectInVerticalScopeOfOtherRect(rect, worldCameraRect))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Проверяет, находится ли прямоугольник в горизонтальных границах переданного
        /// </summary>
        /// <param name="rect">DisplayArea.</param>
        /// <param name="otherRect">Прямоугольник, с которым производится сравнение.</param>
        public static bool IsRectInHorizontalScopeOfOtherRect(Rect rect, Rect otherRect)
        {
            // False only when the rect lies wholly left or wholly right of the other. With other
            // 0..10, a rect spanning 8..12 is in and 11..13 is out; touching edges count as in.
            if (rect.xMin < otherRect.xMin && rect.xMax < otherRect.xMin || 
                rect.xMin > otherRect.xMax && rect.xMax > otherRect.xMax)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, находится ли прямоугольник в вертикальных границах переданного
        /// </summary>
        /// <param name="rect">DisplayArea.</param>
        /// <param name="otherRect">Прямоугольник, с которым производится сравнение.</param>
        public static bool IsRectInVerticalScopeOfOtherRect(Rect rect, Rect otherRect)
        {
            // Same test on the vertical axis.
            if (rect.yMin < otherRect.yMin && rect.yMax < otherRect.yMin ||
                rect.yMin > otherRect.yMax && rect.yMax > otherRect.yMax)
            {
                return false;
            }
            return true;
        }
    }
}
