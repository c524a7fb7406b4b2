/*
 * Plays a texture sequence once on this object's renderer as an eye blink, and turns off the
 * renderers in _partsToDisable while it runs. Play shows the renderer, enables the component and
 * sets frame 0. Update then advances one frame each time more than _timePerFrame has built up.
 * Stepping past the last texture calls Stop, which hides the renderer, disables the component and
 * turns the other renderers back on. Start calls Stop, so the eye begins hidden.
 */
using UnityEngine;

namespace BlinksImageSequence
{
	public class BlinkImageSequenceEye : MonoBehaviour
	{
		[SerializeField] private Texture[] _eyeAnimationSequence;

		private int _index;
		private float _timer;

		[SerializeField] private float _timePerFrame = .3f;

		[SerializeField] private Renderer[] _partsToDisable;
		
		private Renderer _myRenderer;

		void Start ()
		{
			Stop();
		}
	
		void Update ()
		{
			_timer += Time.deltaTime;

			SetPartsToDisable (false);
			
			if(_timer > _timePerFrame)
			{
				_index ++;

				// With 3 textures, index 3 ends the blink, so each frame stays on screen for a
				// little over _timePerFrame.
				if(_index > _eyeAnimationSequence.Length - 1)
				{
					Stop();
				}else{
					_timer = 0;
					SetFrame(_index);

				}

			}
		}

		public void Play()
		{
			_index = 0;
			_timer = 0;
			enabled = true;
			MyRenderer.enabled = true;

			SetPartsToDisable (false);

			SetFrame (0);
		}

		public void Stop()
		{
			enabled = false;
			MyRenderer.enabled = false;
			_index = 0;
			
			SetPartsToDisable (true);
		}

		public void SetPartsToDisable( bool isEnabled)
		{
			if (_partsToDisable != null)
			{
				for(int i = 0; i < _partsToDisable.Length; i++)
				{
					_partsToDisable[i].enabled = isEnabled;
				}
			}
		}

		private void SetFrame(int index)
		{
			MyRenderer.material.mainTexture = _eyeAnimationSequence [index];
		}

		/// <summary>
		/// Fetched on first use, so Play or Stop still work when another script calls them before
		/// this object's Start.
		/// </summary>
		private Renderer MyRenderer
		{
			get
			{
				if(_myRenderer == null)
				{
					_myRenderer = GetComponent<Renderer>();
				}
				return _myRenderer;
			}
		}
	}
}
