using UnityEngine;

[System.Serializable]
public class PreloadScript : MonoBehaviour {

	public Texture PreloadTexture;
	public string LoadLevel;

	// Sent by TriggedChangeScence when the player walks into it: the picture shows and the scene loads.
	public void Preload(int Index)
	{
		enabled = true;
	}

    /// <summary>
    /// Covers the screen with the preload texture before requesting the named scene.
    /// </summary>
    public virtual void OnGUI()
    {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), PreloadTexture);
		Application.LoadLevel(LoadLevel);
    }

    public virtual void Main()
    {
    }
}
