// Temporary until example/MatchScene.cs exists (H-scene-menu): delete then.
using UnityEngine;
public static partial class Scenes
{
	static void Match(string scene) { }
	static void TrainingLab() { }
	static GameObject TutorialPlayer(GameObject parent) { return SceneKit.Obj("TutorialPlayer", parent, "Player", false, typeof(CharacterController)); }
}
