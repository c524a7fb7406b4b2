using UnityEngine;

public class Billboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Points the forward axis at the main camera; needs a camera tagged MainCamera.
		transform.LookAt(Camera.main.transform);
	}
}
