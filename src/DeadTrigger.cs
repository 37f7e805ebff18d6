/*
 * When a Player-tagged collider enters this trigger, it is moved far above the scene and Die-type
 * damage is reported from the local player index to itself through the multiplayer controller.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {
	
	
	public InGameController Multiplayer_IngameController;
	public OfflineManager Offline_OfflineManager;
	
	
	
	void Start () 
	{
		
		if(Multiplayer_IngameController == null || Offline_OfflineManager == null)
		{
		Debug.LogWarning("Offline_OfflineManager or Multiplayer_IngameController is not assigned");
		}
		
	}
	
	void OnTriggerEnter(Collider EnterObject)
	{
		if(EnterObject.tag == "Player")
		{
			EnterObject.transform.position = new Vector3(0,1000,0);
			Multiplayer_IngameController.HaveNewDamageSend(InGameController.MyIndexStatic,InGameController.MyIndexStatic,87940,Damage.WeaponTypeID.Die);
			
		}
		
		
		
	}
	
}
