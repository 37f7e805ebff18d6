/*
 * Scales incoming damage by Mutiple, truncating to int, and forwards it to Root as DamageGetter;
 * for example 25 at 1.5 gives 37.
 */
using UnityEngine;

public class TartgetDamageReciever : MonoBehaviour {
	public GameObject Root;
	public float Mutiple = 1.0f;

	public void Damages(int damage){
		Root.SendMessage("DamageGetter", (int)(damage * Mutiple));
	}
}
