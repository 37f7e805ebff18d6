/*
 * When anything enters the trigger, sends Action to the object assigned as XSD.
 */
using UnityEngine;

[System.Serializable]
public class Trigger : MonoBehaviour {
	public GameObject XSD;

    public virtual void OnTriggerEnter()
    {
		XSD.SendMessage("Action");
    }

    public virtual void Main()
    {
    }
}
