/*
 * Each frame, moves a texture's offset on the assigned material by uvAnimationRate per second. For
 * example, rate (1,0) scrolls one full texture width per second horizontally.
 */
using UnityEngine;

namespace FoodFactoryAnimations
{
	public class AnimatedUVs : MonoBehaviour 
	{
		public int			materialIndex = 0;
		public Vector2		uvAnimationRate = new Vector2(1.0f, 0.0f);
		public string		textureName = "_MainTex";
		
		Vector2				uvOffset = Vector2.zero;
		
		[SerializeField] private Material			_material;
		[SerializeField] private Renderer			_renderer;
		
		void LateUpdate() 
		{
			uvOffset += ( uvAnimationRate * Time.deltaTime );
			_material.SetTextureOffset (textureName, uvOffset);
		}
	}
}
