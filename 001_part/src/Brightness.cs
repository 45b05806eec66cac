/*
 * Lets the settings UI drive the Light on this object. Awake finds the LightSlider and
 * ShadowToggle by name, BrightnessChange copies the slider value into the light's intensity, and
 * ShadowChange sets hard shadows when the toggle is on and no shadows when it is off.
 */
using UnityEngine;
using UnityEngine.UI;


public class Brightness : MonoBehaviour {
	
	Light light;
	Slider lightSlider;
	Toggle shadowToggle;
	float intensity = 2;
	
	
	void Awake() {
		
		shadowToggle = GameObject.Find("ShadowToggle").GetComponent<Toggle>();
		lightSlider = GameObject.Find ("LightSlider").GetComponent<Slider>();
		light = GetComponent<Light>();
	}
	
	public void BrightnessChange() {
		
		light.intensity = lightSlider.value;
		
	}
	
	public void ShadowChange() {
		
		if (shadowToggle.isOn) {
			light.shadows = LightShadows.Hard;
	}
		else{
			light.shadows = LightShadows.None;
		}

	}
}
