using UnityEngine;

/// <summary>
/// The graphics quality the effects follow: the engine's quality level, as ChangeShader reads it.
/// </summary>
public static class GraphicsQuality
{
	public static int GraphicsQualityIndex
	{
		get { return QualitySettings.GetQualityLevel (); }
	}
}
