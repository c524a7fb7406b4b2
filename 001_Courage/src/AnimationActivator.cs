/*
 * Caches this object's Animator in Awake, and fires its "ClickTrigger" trigger whenever
 * PlayToggleAnimation is called.
 */
using UnityEngine;

public class AnimationActivator : MonoBehaviour {
	
	private Animator animator;

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	public void PlayToggleAnimation () {
		animator.SetTrigger ("ClickTrigger");
	}
}
