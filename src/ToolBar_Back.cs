using UnityEngine;

/// <summary>
/// The menu's tool bar. Its back button (Back) sends OnBackButtonPressed to ObjWithBackFun, the open
/// panel, which closes itself or steps back and names the next back target.
/// </summary>
public class ToolBar_Back : MonoBehaviour
{
	public static GameObject ObjWithBackFun;
	public static GameObject ToolBarObj;
	// The tool bar shown while a panel is open; this object when left empty.
	public GameObject ToolBar;

	void Awake ()
	{
		ToolBarObj = ToolBar != null ? ToolBar : gameObject;
	}

	// A panel opened by a button (wired in the inspector) takes the back button.
	public void SetBackPanel (GameObject Panel)
	{
		ObjWithBackFun = Panel;
	}

	public void Back ()
	{
		if (ObjWithBackFun != null)
		{
			ObjWithBackFun.SendMessage ("OnBackButtonPressed");
		}
	}
}
