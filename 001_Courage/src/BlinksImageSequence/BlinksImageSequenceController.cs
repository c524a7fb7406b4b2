/*
 * In Auto mode, plays every listed eye at random intervals. Each time the timer passes the current
 * interval, all eyes Play and a new interval is drawn. In Manual mode nothing happens unless Blink
 * is called from outside.
 */
using UnityEngine;


namespace BlinksImageSequence
{
	public class BlinksImageSequenceController : MonoBehaviour
	{
		[SerializeField] private BlinkImageSequenceEye[] _blinks;

		[SerializeField] private float _maxInterval = 5.0f;
	
		private float _currentInterval = 5.0f;
		private float _timer;

		public EBlinckerState BlinckerState;


		public enum EBlinckerState
		{
			Auto, Manual
		}
	
		void Start () 
		{
			if(BlinckerState == EBlinckerState.Auto)
			{
				Reset();
			}
		}

		void Update ()
		{
			if(BlinckerState == EBlinckerState.Auto)
			{
				_timer += Time.deltaTime;

				if(_timer > _currentInterval)
				{
					Blink ();
					Reset();
				}
			}
		}

		private void Reset()
		{
			_timer = 0;
			// The lower bound is cut to whole seconds: with _maxInterval 5, (int)2.5 gives 2, so
			// the interval falls between 2 and 5 seconds.
			_currentInterval = UnityEngine.Random.Range((int)(_maxInterval * 0.5f), _maxInterval);

		}

		public void Blink()
		{
			for(int i = 0; i < _blinks.Length; i ++)
            {
				_blinks[i].Play();
            }

		}

	}
}
