/*
 * Switches which of two terrain objects is active, so that after each call exactly one of them is
 * on. The choice depends only on whether terrainWithoutShader is currently active.
 */
using UnityEngine;

public class TerrainShaderScript : MonoBehaviour {
    public GameObject terrainWithoutShader;
    public GameObject terrainWithShader;
	public void Switcher(){
		if (terrainWithoutShader.activeSelf){
			terrainWithoutShader.SetActive(false);
			terrainWithShader.SetActive(true);
		}
		else{
			terrainWithoutShader.SetActive(true);
			terrainWithShader.SetActive(false);
		}
	}
}
