/*
 * Switches a fire particle system's emission on or off, and its light too when the saved Quality
 * setting is above 1, and sets the fire's tint.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {

	public float startLife = 0.6f;
	
	private int quality = 1;

	// Use this for initialization
	void Start () {
		quality = UserPrefs.GetInt("Quality", 1);
	}
	
	public void Emission (bool state) {
		transform.particleSystem.startLifetime = startLife;
		transform.particleSystem.enableEmission = state;
		if (quality > 1) transform.light.enabled = state;	
	}

	public void Restart (bool state) {
		// Passing true jumps the particle system 50 seconds in; false rewinds it to 0.
		transform.GetComponent<ParticleSystem>().time = (state) ? 50.0f : 0.0f ;
		Emission(state);
	}
	
	public void FireColor (Color color) {
		transform.GetComponent<ParticleSystem>().renderer.material.SetColor("_TintColor", color);
	}

}
