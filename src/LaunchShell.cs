/*
 * Ejects a pooled bullet shell after a delay, reusing WeaponManager's shared shell array as a
 * ring.
 */
using UnityEngine;
using System.Collections;

public class LaunchShell : MonoBehaviour
{
	public float zspeed;
	public float xspeed = 0.8f;
	public float yspeed = -1.0f;
	public float delay = 0.03f;

	public void Launchashell ()
	{
		StartCoroutine (LaunchShellDelay ());
	}

	public IEnumerator LaunchShellDelay ()
	{

		yield return new WaitForSeconds (delay);
		WeaponManager.BulletShell [WeaponManager.BulletShellID].SetActive (true);
		WeaponManager.BulletShell [WeaponManager.BulletShellID].transform.position = transform.position;
		// The speed vector is in local space and turned into world space, so ejection follows this
		// object's orientation.
		WeaponManager.BulletShell [WeaponManager.BulletShellID].GetComponent<Rigidbody>().velocity = transform.TransformDirection (new Vector3 (xspeed, yspeed, zspeed));
		// The slot is kept in i because BulletShellID may have moved on by the time the shell is
		// hidden two seconds later.
		int i = WeaponManager.BulletShellID;
		WeaponManager.BulletShellID++;
		if (WeaponManager.BulletShellID >= WeaponManager.TotalBulletShell) {
			WeaponManager.BulletShellID = 0;
		}
		yield return new WaitForSeconds (2.0f);
		WeaponManager.BulletShell [i].active = false;
	}
}
