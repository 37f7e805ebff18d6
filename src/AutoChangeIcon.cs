/*
 * Shows the icon whose index is the integer saved under DataName in PlayerPrefs; with no saved key
 * that is 0, the first icon.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoChangeIcon : MonoBehaviour
{
	public int ID;
	
	public string DataName = "SpecialGear";
	
	
	public Texture[] Icon;
	
	public void Start ()
	{
		ID = (PlayerPrefs.GetInt (DataName));
		gameObject.GetComponent<GUITexture>().texture = Icon [ID];
	}
	
	public void Update ()
	{
	}
	
	public void Main() {}
}
