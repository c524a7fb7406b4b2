/*
 * Every 0.2 seconds, compares the white controller's Amount with 0.01. Above it, the blink objects
 * are stopped and deactivated; at or below it, they are reactivated. Work is done only when that
 * state flips.
 */
using UnityEngine;

public class DisableBlurIfWhite : MonoBehaviour {

	[SerializeField] private WhiteColorController _whiteController;
	[SerializeField] private BlinksImageSequence.BlinkImageSequenceEye[] _blinks;
	private bool _enable = true;
	private bool _oldState = true;

	void Start () 
	{
		InvokeRepeating("CheckWhiteAmount", 0, 0.2f);
	}
	
	void Update () 
	{
	
	}

	private void CheckWhiteAmount()
	{
		var state = _whiteController.Amount > 0.01f || _enable == false;

		if(_oldState != state)
		{
			if(state)
			{
				SetBlur(false);
			}else{
				SetBlur(true);
			}

			_oldState = state;
		}
	}

	private void SetBlur(bool isOn)
	{
		for(int i = 0; i < _blinks.Length; i ++)
		{
			_blinks[i].Stop();
			_blinks[i].gameObject.SetActive(isOn);
		}
	}

}
