/*
 * Plays impact particle effects from fixed pools instead of instantiating one per hit. Start fills
 * five instances per surface type from the Pre prefabs, and InstatiatePar replays the next pooled
 * instance at the given place and rotation through its GeneratePar component.
 */
using UnityEngine;

public class OfflineCreateParticle: MonoBehaviour {
	public GameObject[] Pre;
	public GameObject[] Concretecache = new GameObject[5];
	public GameObject[] Woodcache = new GameObject[5];
	public GameObject[] Metalcache = new GameObject[5];
	public GameObject[] Dirtcache = new GameObject[5];
	public GameObject[] Bloodcache = new GameObject[5];
	public GameObject[] untaggedcache = new GameObject[5];
	private int BulletID;
	// Use this for initialization
	void Start () {
		for(int i=0;i<5;i++)
		{
			Concretecache[i] = (GameObject)Instantiate(Pre[1],Vector3.zero,this.transform.rotation);
			Woodcache[i] = (GameObject)Instantiate(Pre[2],Vector3.zero,this.transform.rotation);
			Metalcache[i] = (GameObject)Instantiate(Pre[3],Vector3.zero,this.transform.rotation);
			Dirtcache[i] = (GameObject)Instantiate(Pre[4],Vector3.zero,this.transform.rotation);
			// Pre is read at indices 0 to 4 and 6, so it needs at least seven entries.
			Bloodcache[i] = (GameObject)Instantiate(Pre[6],Vector3.zero,this.transform.rotation);
			untaggedcache[i] = (GameObject)Instantiate(Pre[0],Vector3.zero,this.transform.rotation);
		}
	}
	public void InstatiatePar(Vector3 place ,Quaternion rot,int Which)
	{
		// One counter is shared by all pools and advances before use, so the first call plays slot
		// 1 and the fifth wraps to 0. Which values outside 0–4 and 6 play nothing but still
		// advance it.
		BulletID++;
		if(BulletID >= 5)
		{
			BulletID = 0;
		}

		switch(Which)
		{
		case 0: 
			untaggedcache[BulletID].GetComponent<GeneratePar>().PlayOne(place ,rot);
			break;
		case 1:
			Concretecache[BulletID].GetComponent<GeneratePar>().PlayOne(place ,rot);
			break;
		case 2:
			
			Woodcache[BulletID].GetComponent<GeneratePar>().PlayOne(place,rot);
			break;
		case 3:
			
			Metalcache[BulletID].GetComponent<GeneratePar>().PlayOne(place,rot);
			break;
		case 4:
			Dirtcache[BulletID].GetComponent<GeneratePar>().PlayOne(place,rot);
			break;
		case 6:
			Bloodcache[BulletID].GetComponent<GeneratePar>().PlayOne(place,rot);
			break;

			
		}

	}
}
