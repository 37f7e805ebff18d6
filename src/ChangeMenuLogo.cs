/*
 * Sets Title_Logo's sprite by MultiLan.Lan, and for Lan 1 also moves and resizes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMenuLogo : MonoBehaviour {

	public Image Title_Logo;
	public Sprite ChineseLogo;
	public Sprite EnglishLogo;

	// Use this for initialization
	void Start () {
		// Other Lan values keep the image's existing position and size.
		if(MultiLan.Lan==1)
		{
			Title_Logo.rectTransform.anchoredPosition3D = new Vector3(0.0f,330f,0.0f);
			Title_Logo.rectTransform.sizeDelta = new Vector2(1480.0f,191.0f);
			Title_Logo.sprite = ChineseLogo;
		}
		else
		{
			Title_Logo.sprite = EnglishLogo;
		}
	}
}
