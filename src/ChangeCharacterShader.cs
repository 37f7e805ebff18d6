/*
 * On start, picks a shader by the current quality level and puts it on the renderer's shared
 * material.
 */
using UnityEngine;

public class ChangeCharacterShader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Shader t_MP_High;
		if(QualitySettings.currentLevel==QualityLevel.Fantastic || QualitySettings.currentLevel==QualityLevel.Beautiful)
			t_MP_High = Shader.Find("Marmoset/Mobile/Bumped Specular IBL Fast");
		else
			t_MP_High = Shader.Find("Mobile/Bumped Diffuse");
		// This is the shared material, so every renderer using it changes too.
		if(GetComponent<Renderer>().sharedMaterial.shader!=t_MP_High)
			GetComponent<Renderer>().sharedMaterial.shader=t_MP_High;
	}
}
