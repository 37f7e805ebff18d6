using UnityEngine;

/// <summary>
/// The forced-update check: NeededUpdate is 1 (matching refused) when this build's version
/// (GameVersion) is older than OldestAllowedVersion, else 0.
/// </summary>
public class CheckAppVersion : MonoBehaviour
{
	public static int NeededUpdate = 0;
	public string OldestAllowedVersion = "1.0";

	void Start ()
	{
		System.Version Current;
		if (System.Version.TryParse (GameVersion.CurrentVersion, out Current))
		{
			NeededUpdate = Current < new System.Version (OldestAllowedVersion) ? 1 : 0;
		}
	}
}
