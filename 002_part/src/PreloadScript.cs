using UnityEngine;

[System.Serializable]
public class PreloadScript : MonoBehaviour {

	public Texture PreloadTexture;
	public string LoadLevel;
	bool IsPreloading;

	// Sent by TriggedChangeScence when the player walks into it.
	public void Preload(int Index)
	{
		IsPreloading = true;
	}

    /// <summary>
    /// Once preloading, covers the screen with the preload texture before requesting the named scene.
    /// </summary>
    public virtual void OnGUI()
    {
		if(!IsPreloading)
			return;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), PreloadTexture);
		// Left empty, the trigger's own load (0.2 s later) changes the scene.
		if(!string.IsNullOrEmpty(LoadLevel))
			Application.LoadLevel(LoadLevel);
    }

    public virtual void Main()
    {
    }
}
