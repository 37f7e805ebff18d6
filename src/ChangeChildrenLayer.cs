/*
 * A component with no behaviour of its own beyond an empty Main.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChangeChildrenLayer : MonoBehaviour
{
	public void Main() {}
}
