/*
 * Holds one costume's material and the renderers shown only with that costume.
 */
using UnityEngine;

public class FairyCostumeSettings : MonoBehaviour {

	public Material CostumeMaterial;
	public Renderer[] SpecialRenderers;

}
