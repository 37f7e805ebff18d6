/*
 * The ThrowGrenade coroutine plays the throw sound and animation, then spends one grenade after
 * GrenadeWaitTime seconds; with zero grenades it does nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class throws : MonoBehaviour {

	public float power;
    public AudioClip bp;
	public AudioClip Empty;
	public int grenadecount;
	public GameObject NetworkManager;
	private bool IsEmpty;
	public float Waitime;
	
	public float GrenadeWaitTime;
	
	
	public GameObject AnimObj;
	public GameObject Hand;
	
	public throws() {
		power = 1000;
		grenadecount = 3;
		Waitime=30;
		GrenadeWaitTime=1;
	}

    public virtual void Start()
    {
        // Replaces any NetworkManager set in the inspector with the object tagged NetWorkManager.
        NetworkManager = GameObject.FindGameObjectWithTag("NetWorkManager");
    }

    public virtual IEnumerator ThrowGrenade()
    {
        if (grenadecount > 0)
        {
			GetComponent<AudioSource>().PlayOneShot(bp);
			AnimObj.GetComponent<UnityEngine.Animation>().Play("ThrowGrenade");
			yield return new WaitForSeconds(GrenadeWaitTime);
			// The count drops only after the wait, so a second call during it still sees the old
			// count.
			grenadecount--;
        }
    }

    public virtual void Main()
    {
    }
}
