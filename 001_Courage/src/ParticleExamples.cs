/*
 * Serializable entry for one particle effect: its text, a weapon flag, the effect object and its
 * placement.
 */
using UnityEngine;

[System.Serializable]
public class ParticleExamples
{
	public string title;
	
	[TextArea]
	public string description;
	
	public bool isWeaponEffect;
	
	public GameObject particleSystemGO;
	
	public Vector3 particlePosition;
	public Vector3 particleRotation;
}
