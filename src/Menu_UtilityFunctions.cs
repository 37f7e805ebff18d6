using UnityEngine;
using System.Collections;

/// <summary>
/// Small menu helpers; put it on an object that stays active, since the callers may not be.
/// </summary>
public class Menu_UtilityFunctions : MonoBehaviour
{
	public void DisableObjAfterServeralSec (GameObject Obj, float Sec)
	{
		StartCoroutine (DisableObjDelay (Obj, Sec));
	}

	IEnumerator DisableObjDelay (GameObject Obj, float Sec)
	{
		yield return new WaitForSeconds (Sec);
		Obj.SetActive (false);
	}
}
