/*
 * Spins the object about its local axes by _vector degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	[SerializeField] private Vector3 _vector;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		transform.Rotate(_vector * Time.deltaTime, Space.Self);
	}
}
