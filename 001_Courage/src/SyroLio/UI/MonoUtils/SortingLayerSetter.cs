/*
 * Applies one sorting layer name and order either to a chosen renderer array or to every renderer
 * under this object, inactive ones included.
 */
using UnityEngine;

namespace SyroLio.UI.MonoUtils
{
    public class SortingLayerSetter : MonoBehaviour
    {
        public string LayerName = "Default";
        public int Order;
        public Renderer[] SelectedRenderers;

        public void ApplySortingLayerToSelectedRenderers()
        {
            ApplySortingLayerToRenderers(SelectedRenderers);
        }

        public void ApplySortingLayerToAllChildRenderers()
        {
            var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            ApplySortingLayerToRenderers(renderers);
        }

        /// <summary>
        /// Name and order are read at call time, so renderers changed later keep the values they
        /// had.
        /// </summary>
        private void ApplySortingLayerToRenderers(Renderer[] renderers)
        {
            foreach (var renderer in renderers)
            {
                renderer.sortingLayerName = LayerName;
                renderer.sortingOrder = Order;
            }
        }
    }
}
