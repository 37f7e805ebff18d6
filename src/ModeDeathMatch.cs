/*
 * Runs one timed death-match round. The round waits for at least two players, then shows a start
 * message for three seconds, and then the master client broadcasts the remaining seconds through
 * InGameController once per second. Attack reports reduce a victim's health. Only the master
 * client marks a kill, awards 100 or 150 points and sends the death. Score updates come back
 * through OnScoreUpdated, which shows a stacking "+points" popup for the local player. When a
 * received time reaches zero during play, attacks stop, scores are sorted onto a final board drawn
 * in OnGUI, and the room is left five seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ModeDeathMatch : MonoBehaviour {
	private float StartTime;
	private float RoundEndTime;
	public float RebornAfterHoeManySec=10;

	/// <summary>
	/// Reference resolution for the OnGUI layout; on a 1920x1080 screen the scale becomes 1.5 on
	/// both axes.
	/// </summary>
	private float baseW = 1280;
	private float baseH = 720;

	/// <summary>
	/// Round length in seconds; 420 gives a seven-minute round.
	/// </summary>
	public float RoandTime=420f;	// in sec

	public InGameController ControllerInGame;
	private bool IsAttackAllowed;
	public GameObject LocalPlayer;

	public string[] AddScoreMessage;

	/// <summary>
	/// 0 waits for players, 1 shows the start message, 2 is live play, 3 ends the round.
	/// </summary>
	public int Status=0;

	public Text StatusOnScreen;
	public Text NotificationOnScreen;

	/// <summary>
	/// LastSendTime holds the master's time broadcasts to one per second.
	/// </summary>
	private float Temp0;	private float LastSendTime;	private bool GameStarted=false;	public int TotalLeftTime;
	/// <summary>
	/// Lock lets ReadyToMenu call LeaveRoom at most once.
	/// </summary>
	public float SceneLoadedTime;	bool Lock=false;
	/// <summary>
	/// Once RoundEnd_ForceTurnOnScoreWindow is set, the scoreboard stays open and lists the sorted
	/// PlayerScoreList.
	/// </summary>
	public GUISkin GUISjin;	Vector3 scale;	private bool RoundEnd_ForceTurnOnScoreWindow;
	public GUIStyle ScoreBoardStyle;

	List<PlayerScore> PlayerScoreList;
	private struct PlayerScore{
		public string Name;
		public int Score;
	}

	private string Point="Point : ";	private Color Default = new Color(1f, 1f, 1f, 1f);	public int ScorboardSpace = 46;	public int StartSpaceA = 39;	public int StartSpaceB = 320;

	[Header("InGameGUI")]
	public Text TimeLeftUI;	public Text MyScoreOnScreen;	float ShowTotalTime=0;	int GUIScore=0;	string GUIMessage;
	/// <summary>
	/// Scores that arrive within this many seconds of the previous one add to the same popup.
	/// </summary>
	public float AddScoreGUIShowTime;
	public Text AddScoreOnScreen;
	public Text AddScoreText;
	public Animation HeadShotBonus;
	public Animation AddScoreAnim;
	/// <summary>
	/// The controller is fetched in Awake because Start and the message handlers rely on it.
	/// </summary>
	void Awake(){
		ControllerInGame = 
					gameObject.GetComponent<InGameController>();
	}

	void Start () {

		SceneLoadedTime = Time.time;
		StartTime=Time.time;
		

		if(LocalPlayer == null){
			LocalPlayer = GameObject.FindGameObjectWithTag("Player");
		}



		scale.x = Screen.width / baseW;
		scale.y = Screen.height / baseH;
		scale.z = 1;

		// Every health slot starts the scene at full health.
		for(int i = 0; i < InGameController.PlayersHealth.Length; i++){
			InGameController.PlayersHealth[i] = ControllerInGame.PlayerTotalHealth;
		}

		IsAttackAllowed = true;
		// With the first networking method and two players already present, the round starts at
		// once; otherwise OnPlayerJoinGame starts it later.
		if(InGameController.Networking_Method == 0 && ControllerInGame.HowManyPlayers >= 2)
		{
			Status = 1;
			NotificationOnScreen.gameObject.SetActive(false);

			StartTime = Time.time;
			RoundEndTime = StartTime+RoandTime;
		}
		ControllerInGame.InitiateMyselfRemote(0, 0);

		LocalPlayer.transform.position = GenerateRespawnPoint();
	}

	public void OnLocalPlayerReborn()
	{
		LocalPlayer.SendMessage("Relive");
		LocalPlayer.transform.position = GenerateRespawnPoint();
	}

	/// <summary>
	/// AttackData is [attacker, victim, damage, damage type]; damage type 8 counts as a headshot.
	/// </summary>
	void OnSomeOneAttacked(int[] AttackData)
	{
		if(AttackData == null || AttackData.Length < 4)
		{
			return;
		}

		int Attacker = AttackData[0];
		int Victim = AttackData[1];
		int Damge = AttackData[2];
		int DamgeType = AttackData[3];

		if(!IsPlayerIndex(Attacker) || !IsPlayerIndex(Victim))
		{
			return;
		}

		if(!ControllerInGame.IsPlayerDead[Victim] && IsAttackAllowed)
		{
			// The array is not written here; the reduced value goes out through
			// SendSyncronizeHealth below.
			int theHealthLeft = InGameController.PlayersHealth[Victim];
			
			theHealthLeft -= Damge;

			// Only the master client decides a kill, so points are awarded by one client alone.
			// For example, 30 health minus 40 damage gives -10, which is a death.
			if(theHealthLeft <= 0 && !ControllerInGame.IsPlayerDead[Victim] &&
				ControllerInGame.MyIndex ==ControllerInGame.GetMasterClient())
			{
				ControllerInGame.IsPlayerDead[Victim] = true;
				
				string AttackerName = ControllerInGame.PlayerNames[Attacker];
				string VictimName = ControllerInGame.PlayerNames[Victim];
				int NewScore;
				int HeadShot=-1;
				// A self-kill awards no points and only logs a message.
				if(Attacker != Victim)
				{	
					
					if(DamgeType == 8)
					{
						// A headshot adds 150 and sends message index 1; a normal kill adds 100
						// with index 0.
						NewScore = ControllerInGame.EveryPlayerScore[Attacker] + 150;
						ControllerInGame.SendNewScore(Attacker, NewScore,1);	//  HeadShot=1
						AddMessage("[HeadShot] "+AttackerName + " Killed " + VictimName, true);
					}
					else
					{
						NewScore = ControllerInGame.EveryPlayerScore[Attacker] + 100;
						ControllerInGame.SendNewScore(Attacker, NewScore,0);  //  HeadShot=0
						AddMessage(AttackerName + " Killed " + VictimName, true);
					}
				}
				else
				{
					AddMessage(AttackerName + " commit suicide.", true);
				}


                if(ControllerInGame.MyIndex ==ControllerInGame.GetMasterClient())
				{
					ControllerInGame.SendPutPlayerDie(Victim);
					
				}

			}
			// The new health is sent whether or not the hit was fatal.
			ControllerInGame.SendSyncronizeHealth(Victim, theHealthLeft, Attacker);
		}
	}

	/// <summary>
	/// NewScoreData is [player, new total score, message index].
	/// </summary>
	void OnScoreUpdated(int[] NewScoreData)
	{
		if(NewScoreData == null || NewScoreData.Length < 3)
		{
			return;
		}

		int PlayerIndex = NewScoreData[0];
		int NewScoreGot = NewScoreData[1];
		int HeadSHot=NewScoreData[2];

		if(!IsPlayerIndex(PlayerIndex))
		{
			return;
		}

		//get value change
		//eg. 90 + 100
		int OldScore = ControllerInGame.EveryPlayerScore[PlayerIndex];
		ControllerInGame.EveryPlayerScore[PlayerIndex] = NewScoreGot;
		if (PlayerIndex == ControllerInGame.MyIndex && HeadSHot >= 0 && HeadSHot < AddScoreMessage.Length) {
			CurrentPlayerScoreGUI(NewScoreGot-OldScore,HeadSHot);
		}
	}

	private bool IsPlayerIndex(int Index)
	{
		// Player indices are bounded by the length of the health array.
		return Index >= 0 && Index < InGameController.PlayersHealth.Length;
	}

	public void OnPlayerJoinGame()
	{
		// This only fires from state 0, so a join during play doesn't restart the clock.
		if(ControllerInGame.HowManyPlayers >= 2 && Status == 0)
		{
			Status = 1;
			NotificationOnScreen.gameObject.SetActive(false);

			StartTime = Time.time;
			RoundEndTime = StartTime+RoandTime;
		}
	}

	public void OnPlayerLeft(int LeftPlayerIndex)
	{
		// With fewer than two players the mode returns to waiting and shows the notice again.
		if(ControllerInGame.HowManyPlayers < 2)
		{
			Status = 0;
			NotificationOnScreen.gameObject.SetActive(true);
		}
	}

	void Update () {

		switch (Status) {
			case 0:
				StatusOnScreen.text = MultiLan.AllStr[291];
                StatusOnScreen.font = MultiLan.GeneralFont[MultiLan.Lan];
				break;

			case 1:
				StatusOnScreen.text =MultiLan.AllStr[296];
                StatusOnScreen.font = MultiLan.GeneralFont[MultiLan.Lan];

				// The start message stays for three seconds after StartTime, then play goes live.
				if(StartTime + 3 < Time.time) {
					Status = 2;
				}
				break;

			case 2:
				StatusOnScreen.text = string.Empty;
				break;
		}

		if(Time.time >= LastSendTime+1 && Status == 2 && ControllerInGame.MyIndex == ControllerInGame.GetMasterClient())
		{
			Debug.Log("Time Sent!!!!!");

			LastSendTime = Time.time;

			// The cast truncates toward zero, so 12.7 seconds left is sent as 12.
			int NeedToSendTime = (int)(RoundEndTime - Time.time);
			ControllerInGame.SendTime(NeedToSendTime);
		}
	}

    private Vector3 GenerateRespawnPoint()
	{
		GameObject[] Reborns = GameObject.FindGameObjectsWithTag("RebornPoint");
		// The integer Random.Range excludes its upper bound, so any object tagged RebornPoint can
		// be picked; at least one must exist.
		int Selected = Random.Range(0, Reborns.Length);

		return Reborns[Selected].transform.position;
	}

	/// <summary>
	/// Places the player on a random controller spawn place and locks walking and running for five
	/// seconds. After unlocking, it allows attacks 1.5 seconds later.
	/// </summary>
	IEnumerator WaitAndStart()
	{
		// Spawn
		int Points = ControllerInGame.HowManySpawnPoint;
		int r = Random.Range(0, Points);

		LocalPlayer.transform.position = ControllerInGame.SpawnPlaces[r].position;
		LocalPlayer.GetComponent<LWCharacterController>().IsLockWalk = true;
		LocalPlayer.GetComponent<LWCharacterController>().IsLockRun = true;

		yield return new WaitForSeconds(5);

		LocalPlayer.GetComponent<LWCharacterController>().IsLockWalk = false;
		LocalPlayer.GetComponent<LWCharacterController>().IsLockRun = false;

		Status = 3;

		Status = 4;

		StatusOnScreen.text = string.Empty;

		yield return new WaitForSeconds(1.5f);

		IsAttackAllowed = true;
	}

	public void OnTimeUpdated(int TimeGot)
	{
		// The first time update marks this client as ready to become master client.
		if(!ControllerInGame.IsReadyToBeMasterClient)
		{
			ControllerInGame.IsReadyToBeMasterClient = true;
		}

		if(TimeGot >= 0)
		{
			if(ControllerInGame.MyIndex != ControllerInGame.GetMasterClient())
			{
				// Non-master clients recompute RoundEndTime from the received value so their clock
				// matches the master's.
				RoundEndTime = Time.time + TimeGot;
			}

			TotalLeftTime = TimeGot;

			TimeLeftUI.text = string.Empty + TotalLeftTime;
		}
		

		// Moving Status from 2 to 3 makes this block run once per round. The local player's score
		// becomes the XP to add.
		if(TimeGot <= 0 && Status == 2)
		{	Xpmanager.IsCaculateAndSaveXp=true;
			Xpmanager.XpToAdded=ControllerInGame.EveryPlayerScore[ControllerInGame.MyIndex];
			Status = 3;
			IsAttackAllowed = false;
			RoundSort();

			StartCoroutine(ReadyToMenu());
		}
	}

	IEnumerator ReadyToMenu()
	{
		// The final scoreboard stays up for five seconds before the room is left.
		yield return new WaitForSeconds(5.0f);
		if(!Lock){
			Lock=true;
			ControllerInGame.LeaveRoom();
		}

		
	}

	private void AddMessage(string Message, bool NetWorking)
	{
		ControllerInGame.AddMessageToLog(Message, NetWorking);
	}

	

	/// <summary>
	/// Collects joined players and bubble-sorts them by descending score. For example, [100, 250,
	/// 150] becomes [250, 150, 100]. The strict comparison keeps the order of equal scores.
	/// </summary>
	private void RoundSort()
	{
		PlayerScoreList = new List<PlayerScore>();
		for(int i = 0; i < ControllerInGame.HowManyPlayers + 5; i++)
		{
			if(ControllerInGame.HasJoined[i])
			{
				PlayerScore a = new PlayerScore();
				a.Name = ControllerInGame.PlayerNames[i];
				a.Score = ControllerInGame.EveryPlayerScore[i];
				PlayerScoreList.Add(a);
			}
		}

		for(int i = 0; i < PlayerScoreList.Count; i++)
		{
			for(int j = 1; j < PlayerScoreList.Count; j++)
			{
				if(PlayerScoreList[j].Score > PlayerScoreList[j-1].Score)
				{
					PlayerScore temp = PlayerScoreList[j-1];
					PlayerScoreList[j-1] = PlayerScoreList[j];
					PlayerScoreList[j] = temp;
				}
			}
		}

		RoundEnd_ForceTurnOnScoreWindow = true;
	}

	void CurrentPlayerScoreGUI(int Score,int MessageIndex){
		// While the previous popup is still showing, the gains add up; 100 then 150 shows +250.
		if (ShowTotalTime > Time.time) {		// this is combo
			GUIScore=GUIScore+Score;
		}else{
			GUIScore=Score;
		}
		ShowTotalTime=Time.time+AddScoreGUIShowTime;		
		GUIMessage=AddScoreMessage[MessageIndex];
		AddScoreOnScreen.enabled=true;	
		AddScoreText.enabled = true;
		AddScoreOnScreen.text="+"+GUIScore;
		AddScoreText.text = GUIMessage;
		AddScoreAnim.Stop();		
		AddScoreAnim.Play("AddScoreUI");		
		if(MessageIndex==1){
			HeadShotBonus.Stop();
			HeadShotBonus.Play("HeadShotBonusUI");
		}		
		MyScoreOnScreen.text="Points: "+ControllerInGame.EveryPlayerScore[ControllerInGame.MyIndex];

		// Hides the popup only if no newer score has pushed ShowTotalTime further.
		StartCoroutine(HideAddScoreUI(AddScoreGUIShowTime+0.3f));
	}

	IEnumerator HideAddScoreUI(float CheckAfter){
		yield return new WaitForSeconds(CheckAfter);
		if(ShowTotalTime < Time.time){
			AddScoreOnScreen.enabled=false;	
			AddScoreText.enabled = false;
		}
	}
	void OnGUI()
	{
		GUI.matrix = Matrix4x4.Scale(scale);
	    GUI.skin = GUISjin;
		// The board opens when the pause menu requests it or at round end.
		if ((InGamePausedMenu.control && InGamePausedMenu.SBool) || RoundEnd_ForceTurnOnScoreWindow)
		{
			GUI.Window(0, new Rect(200, 110, 900, 570), DataWindow, "ScoreBoard");
		}
	}

	void DataWindow(int Id)
	{
		ScoreBoardStyle.font = MultiLan.GeneralFont[MultiLan.Lan];
	
		GUI.Label(new Rect(120, 10, 100, 36), MultiLan.AllStr[4], ScoreBoardStyle);
		GUI.Label(new Rect(600, 10, 80, 36), MultiLan.AllStr[5], ScoreBoardStyle);

		int Counting = 0;

		// During play, the board lists live scores in slot order; after the round, it lists the
		// sorted snapshot.
		if(!RoundEnd_ForceTurnOnScoreWindow)
		{
			for(int i = 0; i < ControllerInGame.HowManyPlayers + 5; i++)
			{
				if(gameObject.GetComponent<InGameController>().HasJoined[i])
				{
					// Row y is StartSpaceA plus ScorboardSpace per row; with the defaults, the
					// third row is at 39 + 46 × 2 = 131.
					GUI.Label(new Rect(140, StartSpaceA + ScorboardSpace * Counting, 600, 36), "" + ControllerInGame.PlayerNames[i]);
					GUI.Label(new Rect(610, StartSpaceA + ScorboardSpace * Counting, 600, 36), "" + ControllerInGame.EveryPlayerScore[i]);
					Counting++;
				}
			}
		}
		else
		{
			for(int i = 0; i < PlayerScoreList.Count; i++)
			{
				GUI.Label(new Rect(140, StartSpaceA + ScorboardSpace * Counting, 600, 36), "" + PlayerScoreList[i].Name);
				GUI.Label(new Rect(610, StartSpaceA + ScorboardSpace * Counting, 600, 36), "" + PlayerScoreList[i].Score);
				Counting++;
			}
		}
	}
		
}
