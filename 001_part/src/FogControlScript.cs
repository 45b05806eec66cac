/*
 * Keeps fog and camera background in step with the light slider. Awake applies the inspector fog
 * color and density, takes the starting background color from the camera, and records the slider
 * value. SetFogColor then brightens or darkens both colors in fixed steps, and SetFogDencity sets
 * the density directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class FogControlScript : MonoBehaviour
{
	public float _fogDencity = 0.03f;
	public Color _fogColor;
	public Color _backgroundColor;
	Slider lightSlider;
	float sliderValue;
	
	
	void Awake ()
	
	{
		lightSlider = GameObject.Find ("LightSlider").GetComponent<Slider>();
		RenderSettings.fogColor = _fogColor;
		_backgroundColor = GetComponent<Camera> ().backgroundColor;
		RenderSettings.fogDensity = _fogDencity;
		sliderValue = lightSlider.value;
		
		
	}
	
	public void SetFogColor ()
	{
		
		// Only the direction of the change counts, not its size. A move from 0.5 to 0.9 and one
		// from 0.5 to 0.6 both add 0.1 to each channel. An unchanged value falls to the else
		// branch and darkens.
		if (lightSlider.value > sliderValue)
		{
			_backgroundColor.r += 0.1f;
			_backgroundColor.g += 0.1f;
			_backgroundColor.b += 0.1f;
			Debug.Log ("Inc " + lightSlider.normalizedValue );
		}
		else
		{ 
			_backgroundColor.r -= 0.1f;
			_backgroundColor.g -= 0.1f;
			_backgroundColor.b -= 0.1f;
			
			
			Debug.Log ("Dec " + lightSlider.normalizedValue );
		}
		
		GetComponent<Camera>().backgroundColor = _backgroundColor;
		RenderSettings.fogColor = _backgroundColor;
		
		sliderValue = lightSlider.value;
	}
	
	public void SetFogDencity (float density)
	{
		RenderSettings.fogDensity = density;
	}
	
	
	
	
	
}
