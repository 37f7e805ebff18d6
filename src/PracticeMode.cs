/*
 * Tracks a practice player's health, death, respawn and score. Damaged lowers blood and either
 * refreshes the player or calls Dead, and timed coroutines refill health or respawn the player at
 * a random RebornPoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PracticeMode : MonoBehaviour {

	private float LastDamagedTime = 0;
	public float blood = 200;
	private bool IsDead = false;
	private float LastDeadTime = 0;
	public  Health Player;
	public Transform[] RebornPoint;
	public int Points = 0;
	public GameObject ScoreAnimation;
	public Text ScoreShown;
	// Use this for initialization
	void Start () 
	{
		// Random.Range with ints excludes the top, giving 0 to Length-1, so RebornPoint needs at
		// least one entry.
		int RebornInt = Random.Range(0,RebornPoint.Length);
		Player.gameObject.transform.position = RebornPoint[RebornInt].position;	
	}

	public void Damaged(int harm)
	{
		if(!IsDead)
		{
			blood -= harm;
		}
		if(blood <= 0)
		{
			Dead();
		}
		else
		{
			Player.RefreshDamage(blood,transform.position);
			LastDamagedTime = Time.time;
			StartCoroutine(RestoreHealth());

		}

	}
	IEnumerator RestoreHealth()
	{
		yield return new WaitForSeconds(10);
		// Every hit starts its own timer, but only a timer that finds no hit in the last 9 seconds
		// refills. Hits at 0 and 5 seconds make the first check, at 10, fail and the second, at
		// 15, pass.
		if(Time.time - LastDamagedTime > 9 && !IsDead)
		{
			blood = 200;
			Player.gameObject.SendMessage("HealthRestore");

		}
	}

	public void Dead()
	{
		if(!IsDead)
		{
			LastDeadTime = Time.time;
			IsDead = true;
			Player.Dead();
			StartCoroutine(Restore());
		}
	}

	IEnumerator Restore()
	{
		yield return new WaitForSeconds(10);
		if(Time.time - LastDeadTime > 9)
		{
			int index = Random.Range(0,RebornPoint.Length);
			Player.gameObject.transform.position = RebornPoint[index].position;
			blood = 200;
			IsDead = false;
			Player.Relive();

		}
	}

	public void AddScore()
	{
		Points += 100;
		ScoreAnimation.SetActive(true);
		ScoreAnimation.GetComponent<Animation>().Play("AddScoreAnim");
		StartCoroutine(HideAddGUI());
		ScoreShown.text = "Score : "+Points;
	}

	IEnumerator HideAddGUI()
	{
		yield return new WaitForSeconds(2.1f);
		ScoreAnimation.SetActive(false);
	}
}
