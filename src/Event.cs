/*
 * Launch sends Launchashell to ShellLauncher, requiring a receiver on that object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Event : MonoBehaviour
{
	public GameObject ShellLauncher;

	public void Start ()
	{
	}
	
	public void Launch (){
		ShellLauncher.SendMessage ("Launchashell");
	}
	
	public void Main() {}
}
