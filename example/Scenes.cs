// The host: which builder makes the objects of each scene the game loads.
using System;

public static partial class Scenes
{
	public static void Build(string scene)
	{
		if (scene == "MainMenu") MainMenu();
		else if (scene == "TrainingLab") TrainingLab();
		else if (Array.IndexOf(LoadScneneUtility.DeathMatchScenesStatic, scene) >= 0 || Array.IndexOf(LoadScneneUtility.TeamDeathMatchStatic, scene) >= 0 || Array.IndexOf(LoadScneneUtility.PracticeScenesStatic, scene) >= 0) Match(scene);
		else UnityEngine.Debug.LogError("The host has no scene named " + scene);
		SceneKit.Wake();
	}
}
