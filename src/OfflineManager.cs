/*
 * Sets up the scene for offline or networked play in Awake, using the static IsOffline flag. In
 * offline play, Start spawns BOTNumbers bots at random RebornPoint objects. AddScore adds
 * experience per kill based on BOTDifficulty and passes the running total to Xpmanager.
 */
using UnityEngine;

public class OfflineManager : MonoBehaviour {

	public GameObject BOTPrefab;
	public static int BOTNumbers = 5;
	public GameObject[] RespawnPoins;
	public GameObject OfflinePartGenera;
	public GameObject SceenStatus;
	public static bool IsOffline ;
	public static int BOTDifficulty = 2;
	public static bool  IsOfflineStatus;

	   [Header ("ScoreManager")]	
	public UnityEngine.UI.Text ScoreTop;
	private Animation AddScoreAnim;
	public UnityEngine.UI.Text AddScoreText;
	public Animation HeadShotBonus;
	private int AccumulatedScore = 0;
	private int ScoreOnScreen = 0;
	/// <summary>
	/// Indexed by BOTDifficulty, so the difficulty must be between 0 and 4.
	/// </summary>
	public int[] EachDifXp = new int[]{2,3,5,10,15};
	
	public float CoolDownTime = 3;
	private float LastTimeAdd;
	private int ScoreBeAdded =5;

	void Awake () {
		IsOfflineStatus = IsOffline;
		if (IsOffline){
			GameObject.FindGameObjectWithTag("NetWorkManager").SetActive(false);
			SceenStatus.SetActive(false);
			OfflinePartGenera.SetActive(true);
			GameObject.FindGameObjectWithTag("InGamePauseMenu").
				GetComponent<InGamePausedMenu>().IsUsingNetWork = false;
			}
		else 
			{
			// In online play this manager deactivates itself and hides its score UI.
			gameObject.SetActive(false);
			ScoreTop.gameObject.SetActive(false);	
			AddScoreText.gameObject.SetActive(false);
			HeadShotBonus.gameObject.SetActive(false);
			}
		}

	// Use this for initialization
	void Start () {
		if(IsOffline){
		RespawnPoins = GameObject.FindGameObjectsWithTag("RebornPoint");
		for ( int i = 0 ; i < BOTNumbers; i++){
			// The integer Random.Range excludes its upper bound, so every index is valid; two bots
			// can share a point.
			Instantiate(BOTPrefab,RespawnPoins[Random.Range(0,RespawnPoins.Length)].transform.position,Quaternion.identity);
			}
		}
		//Score
		IsOffline = false;
		AddScoreAnim = AddScoreText.gameObject.GetComponent<Animation>();
		ScoreBeAdded = EachDifXp[BOTDifficulty];
		}

	public void AddScore (int BodyPart){
		int ScoreTYpeAdded = ScoreBeAdded;
		// BodyPart 8 plays the head shot animation and adds 5 points.
		if (BodyPart == 8){
			HeadShotBonus.Stop();
			HeadShotBonus.Play("HeadShotBonusUI");
			ScoreTYpeAdded+=5;
			}
		// Hits within CoolDownTime of each other stack on screen. With difficulty 2 (5 points),
		// kills 1 second apart show +10, and a kill 4 seconds later shows +5.
		if (Time.time < LastTimeAdd + CoolDownTime){
		LastTimeAdd= Time.time;
		ScoreOnScreen = ScoreOnScreen + ScoreTYpeAdded;
		}
		else {
		LastTimeAdd= Time.time;
		ScoreOnScreen = ScoreTYpeAdded;
		}
		AddScoreText.text = "+" + ScoreOnScreen;
		AddScoreAnim.Stop();
		AddScoreAnim.Play("AddScoreUI");

		AccumulatedScore += ScoreTYpeAdded;
		ScoreTop.text ="Exp: " + AccumulatedScore;
		Xpmanager.IsCaculateAndSaveXp = true;
		// The whole accumulated total is handed over each time, not just this kill's points.
		Xpmanager.XpToAdded = AccumulatedScore;
		}
	}
