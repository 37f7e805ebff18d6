/*
 * Tracks a practice-mode bot's health and runs its death and respawn cycle. Start finds the
 * practice manager, places the bot at a random reborn point and sends the setup difficulty to this
 * object and to GUN. Damaged subtracts harm and, the first time blood reaches zero, calls Dead,
 * which sends IDead, scores the kill and starts Restore; after ten seconds Restore respawns the
 * bot with 120 blood.
 */
using UnityEngine;
using System.Collections;

public class BOTINterface : MonoBehaviour {

	public int blood=200;
	public GameObject GUN ;

	public CharacterPrefabInterface Charac; 

	bool IsDead;
    public PracticeMode Manager;
    public GameObject[] RebornPoint;
    // Use this for initialization
    void Start()
    {
        Manager = GameObject.FindGameObjectWithTag("PracticeManager").GetComponent<PracticeMode>();

        RebornPoint = GameObject.FindGameObjectsWithTag("RebornPoint");
        int i = UnityEngine.Random.Range(0, RebornPoint.Length);
        gameObject.transform.position = RebornPoint[i].transform.position;
        gameObject.SendMessage("SetDifficulty", PacticeModeSetUp.PracticeModeBotDifficulty);
        GUN.SendMessage("SetDifficulty", PacticeModeSetUp.PracticeModeBotDifficulty);


    }

    public void SetAnimatiobIndex(int NewIndex)
	{
	}
	public void SetLookAngle(float Angle)
	{
	}

	public void Damaged(int harm )
	{
		blood = blood - harm;
		// IsDead keeps further hits on a dead bot from scoring a second kill.
		if(!IsDead && blood<=0)
		{
			IsDead = true;
			Dead();
		}
	}

	public void Dead()
	{
		gameObject.SendMessage("IDead");
		Charac.CharacterDead();

		StartCoroutine(Restore());

        Manager.AddScore();
	}

	IEnumerator Restore()
	{
		yield return new WaitForSeconds(10f);
        
		if(IsDead)
		{
            int i = UnityEngine.Random.Range(0, RebornPoint.Length);
            gameObject.transform.position = RebornPoint[i].transform.position;
            blood = 120;
			IsDead=false;
			gameObject.SendMessage("Restore");
			Charac.CharacterReset();
		}
    }
       
}
