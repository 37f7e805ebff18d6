/*
 * While show is true, which Start sets, draws textureToShow over the whole screen on every GUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class ShowTexture : MonoBehaviour {
	public bool show;
	public Texture2D textureToShow;

    public virtual void Start()
    {
        show = true;
    }

    public virtual void OnGUI()
    {
        if (show)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), textureToShow);
    }

    public virtual void Main()
    {
    }
}
