/*
 * When a Player-tagged collider enters, tells the Preload-tagged object to show its screen, waits
 * 0.2 seconds, then loads Scence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggedChangeScence : MonoBehaviour {
	public string Scence;
	
	public  TriggedChangeScence() {
		Scence = "StartMenuScene";
		
 	}
	
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
		if(other.tag=="Player"){
			GameObject PreloadObj=GameObject.FindGameObjectWithTag("Preload");
			// The boxed 0 goes through the object overload of SendMessage and fills Preload's int
			// parameter.
			PreloadObj.SendMessage("Preload",(object)0);
      		yield return new WaitForSeconds(0.2f);
			Application.LoadLevel(Scence);
		}
    }

    public virtual void Main()
    {
    }
}
