/*
 * Applies costume 0 at Start. Its material goes onto every main renderer. Every special renderer
 * is then hidden, and only that costume's special renderers are shown again.
 */
using UnityEngine;

namespace taltetec
{
	public class FairyCostumes : MonoBehaviour {

		[SerializeField] private Renderer[] _specialRenderers;
		[SerializeField] private Renderer[] _renderers;
		[SerializeField] private FairyCostumeSettings[] _costumes;
		[SerializeField] private Vector2 _screenPos;

		// Use this for initialization
		void Start () 
		{
			SelectCostume(0);
		}

		void SelectCostume(int index)
		{
			for(int i = 0; i < _renderers.Length; i ++)
			{
				_renderers[i].material = _costumes[index].CostumeMaterial;
			}
			
			// Hiding all special renderers first keeps other costumes' extras off. The chosen
			// costume's list is enabled afterwards, so it wins where the lists overlap.
			for(int i = 0; i < _specialRenderers.Length; i ++)
			{
				_specialRenderers[i].enabled = false;
			}
			
			for(int i = 0; i < _costumes[index].SpecialRenderers.Length; i ++)
			{
				_costumes[index].SpecialRenderers[i].enabled = true;
			}

		}
	}
}
