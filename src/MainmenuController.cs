using UnityEngine;

/// <summary>
/// The main menu's buttons: ButtonClicked opens one panel (0 multiplayer, 1 customize, 2 training),
/// closes the others, moves the menu camera and shows the tool bar whose back button closes it.
/// </summary>
public class MainmenuController : MonoBehaviour
{
	public GameObject MainMenu;
	public GameObject[] Panels;
	// SmoothCameraTransform.status while each panel is open; 1 also reopens multiplayer after a match.
	public int[] CameraStatus = { 1, 3, 2 };

	public void ButtonClicked (int PanelIndex)
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			Panels[i].SetActive (i == PanelIndex);
		}
		MainMenu.SetActive (false);
		SmoothCameraTransform.status = CameraStatus[PanelIndex];
		ToolBar_Back.ToolBarObj.SetActive (true);

		// The customize panel shows the lobby character in place of the earth (its back method undoes it).
		MenuCustomizePartUtility Customize = Panels[PanelIndex].GetComponent<MenuCustomizePartUtility> ();
		if (Customize != null)
		{
			Customize.HoloEarth.SetActive (false);
			Customize.PersonalLobbyCharacter.SetActive (true);
		}

		// Panels with a back method of their own take the back button; the others come back here.
		if (Customize != null || Panels[PanelIndex].GetComponent<MultiPLayerMenu> () != null)
		{
			ToolBar_Back.ObjWithBackFun = Panels[PanelIndex];
		}
		else
		{
			ToolBar_Back.ObjWithBackFun = gameObject;
		}
	}

	public void OnBackButtonPressed ()
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			Panels[i].SetActive (false);
		}
		MainMenu.SetActive (true);
		SmoothCameraTransform.status = 0;
		ToolBar_Back.ToolBarObj.SetActive (false);
	}
}
