/*
 * Swaps the shaders of this object's shared materials once, in Awake. Below quality level 3 it
 * uses TargetShaderName, and at level 3 or above it uses OriginalShaderName. Each name is looked
 * up with Shader.Find and written into the renderer's shared materials, so every renderer using
 * those materials sees the change.
 */
using UnityEngine;

public class ChangeShader : MonoBehaviour {
	public Shader ShaderToUse;
	public Renderer rend;
	public bool[] SkippedMats;
	public string[] TargetShaderName = new string[]{"Mobile/Bumped Diffuse" };
	public string[] OriginalShaderName = new string[]{"Marmoset/Mobile/Bumped Specular IBL Fast" };


	void Awake () {

		rend = GetComponent<Renderer> ();


		if (QualitySettings.GetQualityLevel() < 3)
		{
			ShaderToUse = Shader.Find (TargetShaderName[0]);

			// With one material, entry 0 is applied directly even if the lookup returned null, and
			// SkippedMats is not consulted.
			if (rend.sharedMaterials.Length == 1) {

				rend.sharedMaterials [0].shader = ShaderToUse;
			} 
			else {

				// Only logs on a length mismatch; a material past the end of SkippedMats is not
				// skipped, and one past the end of the name array keeps the shader found before it.
				if (SkippedMats.Length != rend.sharedMaterials.Length || TargetShaderName.Length != rend.sharedMaterials.Length) {

					Debug.LogError ("SkippedMats.Length or TargetShaderName.Length is not same as sharedMaterials.Length,Object name and ID : " + gameObject.name + "," + gameObject.GetInstanceID ());

				}

				for (int i = 0; i < rend.sharedMaterials.Length; i++) {

					if (i >= SkippedMats.Length || !SkippedMats [i]) {

						// A null or missing name reuses the previous shader. For example, names
						// {A, null, B} with SkippedMats {false, false, true} give materials 0 and
						// 1 shader A and leave material 2 untouched.
						if (i < TargetShaderName.Length && TargetShaderName [i] != null) {
							
							ShaderToUse = Shader.Find (TargetShaderName [i]);
						}

						// A failed lookup on the first unskipped material leaves its current
						// shader in place.
						if (ShaderToUse != null) {
							
							rend.sharedMaterials [i].shader = ShaderToUse;
						}
					}
				}
			}

		}
		else
		{
			ShaderToUse = Shader.Find (OriginalShaderName[0]);

			if (rend.sharedMaterials.Length == 1) {

				rend.sharedMaterials [0].shader = ShaderToUse;

			} else {

				if (SkippedMats.Length != rend.sharedMaterials.Length || OriginalShaderName.Length != rend.sharedMaterials.Length) {

					Debug.LogError ("SkippedMats.Length or OriginalShaderName.Length is not same as sharedMaterials.Length,Object name and ID : " + gameObject.name + "," + gameObject.GetInstanceID ());

				}

				for (int i = 0; i < rend.sharedMaterials.Length; i++) {

					if (i >= SkippedMats.Length || !SkippedMats[i]) {
						
						if (i < OriginalShaderName.Length && OriginalShaderName [i] != null) {

							ShaderToUse = Shader.Find (OriginalShaderName [i]);
						}

						if (ShaderToUse != null) {
							
							rend.sharedMaterials [i].shader = ShaderToUse;

						}
					}
				}
			}
		}

	}

}
