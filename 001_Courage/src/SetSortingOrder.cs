/*
 * Sets this object's renderer sorting order once, in Start, from _setSortingOrderLayer.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour {

	[SerializeField] private int _setSortingOrderLayer;

	void Start () 
	{
		GetComponent<Renderer>().sortingOrder = _setSortingOrderLayer;
	}
	
	void Update () 
	{
	
	}
}
