/*
 * Drives a white overlay on a group of renderers that share two material copies. InitRenderers
 * clones the first renderer's first two materials and puts the copies into slots 0 and 1 of every
 * renderer. Until it runs, the setters do nothing and LateUpdate returns early. Afterwards,
 * LateUpdate sets the overlay copy's alpha to Amount each frame, while Color, DissolveAmount and
 * SetMainMaterialTexture write to the shared copies.
 */
using UnityEngine;

public class WhiteColorController : MonoBehaviour {

	[SerializeField] private float _amount;
	[SerializeField] private Renderer[] _renderers;

	private Material _mainMaterialInstance;
	private Material _whiteMaterialInstance;

	public float Amount
	{
		// Clamped only on read, so a stored 1.5 reads as 1 while the field keeps 1.5.
		get { return Mathf.Clamp(_amount, 0, 1); }
		set { _amount = value; }
	}

	public float DissolveAmount
	{
		set 
		{
			if(_mainMaterialInstance != null)
			{
				_mainMaterialInstance.SetFloat("_Level", value);
			}
			if(_whiteMaterialInstance != null)
			{
				_whiteMaterialInstance.SetFloat("_Level", value);
			}
		}
	}

	public Color Color
	{
		set 
		{
			if(_mainMaterialInstance != null)
			{
			_mainMaterialInstance.color = value;
			}
		}
	}

	public void InitRenderers()
	{
		// Needs _renderers[0] to have at least two materials. Both copies come from it alone, and
		// the other renderers' own materials are replaced rather than copied.
		_mainMaterialInstance = new Material(_renderers[0].materials[0]);
		_whiteMaterialInstance = new Material(_renderers[0].materials[1]);
		
		for(int i = 0; i < _renderers.Length; i ++)
		{
			// The whole array is written back, because editing elements of the returned array does
			// not reach the renderer.
			var materials = _renderers[i].sharedMaterials;


			if(materials.Length > 0)
			{
				materials[0] = _mainMaterialInstance;
				
				if(materials.Length > 1)
				{
					materials[1] = _whiteMaterialInstance;
				}
				_renderers[i].sharedMaterials = materials;
			}
		}
	}

	void LateUpdate()
	{
		if(_whiteMaterialInstance == null)return;

		_whiteMaterialInstance.color = ColorUtils.GetColorWith_SetA(_whiteMaterialInstance.color, Amount);
	}

	private void SetAlpha(float amount)
	{

		for(int i = 0; i < _renderers.Length; i ++)
		{
			if(_renderers[i].materials.Length > 1)
			{
				_renderers[i].materials[1].color = ColorUtils.GetColorWith_SetA(_renderers[i].materials[1].color, amount);
			}
		}
	}

	public void SetMainMaterialTexture(Texture texture)
	{
		if(_mainMaterialInstance != null)
		{
			_mainMaterialInstance.mainTexture = texture;
		}
	}

}
