/*
 * Starts the walking tutorial: it sends a zero-time FadeOut to the fader, swaps the marble for the
 * character, pops up the walk panel and activates the scene.
 */
using UnityEngine;

public class MenuStartTutorial : MonoBehaviour {
	public GameObject CharacterObj;
	public GameObject WalkPanel;
	public GameObject Marble;
	public GameObject SceneObj;
	public GameObject BlackFader;
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartTutorial(){
		BlackFader.SendMessage ("FadeOut", (object)0.0f);
		CharacterObj.SetActive (true);
		Marble.SetActive (false);
		WalkPanel.SetActive (true);
		WalkPanel.GetComponent<Animation> ().Play ("TutorialPopout");
		SceneObj.SetActive (true);


	}
	// Update is called once per frame
	void Update () {
	
	}
}
