/*
 * Rejects every raycast point, so UI raycasts skip this object's graphic and hit whatever lies
 * beneath it.
 */
using UnityEngine;

public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) {
        return false;
    }
}
