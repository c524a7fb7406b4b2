/*
 * Pairs a transform with its parallax scale; the scale can be changed later, but the transform
 * cannot.
 */
using UnityEngine; 

namespace Courage.UI.Game.CCamera.Components
{
    public class ObjForParallaxingContainer
    { 
        public readonly Transform ObjForParallaxing; 
        public float ParallaxingScale;
          
        public ObjForParallaxingContainer(Transform objForParallaxing, float parallaxingScale)
        { 
            ObjForParallaxing = objForParallaxing;
            ParallaxingScale = parallaxingScale;
        }
    }
}
