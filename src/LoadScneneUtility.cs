using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene of a game mode (0 deathmatch, 1 practice, 2 team deathmatch) and map index. The
/// lengths of the scene lists are the map counts the match makers draw from; loadingScreen_Static
/// holds the map names shown in the LAN lobby, in the same order.
/// </summary>
public static class LoadScneneUtility
{
	public class LoadingScreen
	{
		public string[] DeathMatch_MapNames = { "Warehouse", "Space Station", "Desert Outpost" };
		public string[] TeamDeathMatch_MapNames = { "Warehouse", "Space Station", "Desert Outpost" };
	}

	public static string[] DeathMatchScenesStatic = { "DeathMatch_0", "DeathMatch_1", "DeathMatch_2" };
	public static string[] PracticeScenesStatic = { "Practice_0", "Practice_1", "Practice_2" };
	public static string[] TeamDeathMatchStatic = { "TeamDeathMatch_0", "TeamDeathMatch_1", "TeamDeathMatch_2" };
	public static LoadingScreen loadingScreen_Static = new LoadingScreen ();

	/// <summary>
	/// Unused is kept for the callers (always -1).
	/// </summary>
	public static void LoadSceneWithLoadingScreen (int Mode, int Map, int Unused = -1)
	{
		string[] Scenes = Mode == 0 ? DeathMatchScenesStatic : Mode == 1 ? PracticeScenesStatic : Mode == 2 ? TeamDeathMatchStatic : null;
		if (Scenes == null || Map < 0 || Map >= Scenes.Length)
		{
			Debug.LogError ("No scene for mode " + Mode + ", map " + Map);
			return;
		}
		Debug.Log ("Loading " + Scenes[Map]);
		SceneManager.LoadScene (Scenes[Map]);
	}
}
