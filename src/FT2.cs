/*
 * Debug key handler: releasing M prints a line, and releasing N sends SpecialWeaponActivated to
 * TTTFGG; two further methods send HealthRestore or a damage array to ddd.
 */
using UnityEngine;
using System.Collections;

public class FT2 : MonoBehaviour {

    public GameObject TTTFGG;

    public int dog;

    public float cat;

    public int doggy;

    public GameObject ddd;

    int i;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyUp(KeyCode.M))
        {

            print("AAA");
        }
        if (Input.GetKeyUp(KeyCode.N))
        {


            TTTFGG.SendMessage("SpecialWeaponActivated");
        }
	}

    /// <summary>
    /// Waits RestoreTime seconds before messaging ddd, and it only runs when started as a
    /// coroutine.
    /// </summary>
    public IEnumerator RestoreHealthAfter(float RestoreTime, int IDtoRestore)
    {
        yield return new WaitForSeconds(RestoreTime);
        ddd.SendMessage("HealthRestore");
        
    }

    void SendDamageFunction()
    {
        int[] damageValues = { 1, 3, 15, 2 };
        ddd.SendMessage("Damager", damageValues);

    }
}
