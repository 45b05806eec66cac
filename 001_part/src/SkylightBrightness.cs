/*
 * Start replaces the inspector value of lightIntensity with the Skylight light's current intensity
 * and caches the LightSlider. Update holds no code.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkylightBrightness : MonoBehaviour {
	
	Slider lightSlider;
	public float lightIntensity = 2f; 
	
	
	void Start ()
	{
		
		lightIntensity = GameObject.Find ("Skylight").GetComponent<Light>().intensity;
		lightSlider = GameObject.Find("LightSlider").GetComponent<Slider>();
		
	}
	void Update () {
		
	}
}
