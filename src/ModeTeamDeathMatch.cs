/*
 * Runs a two-team deathmatch round on top of InGameController: players pick a side, the round
 * waits until both teams have someone, then counts down and ends with a result window. Status
 * moves from 0 to 1 when both teams are populated, from 1 to 2 three seconds later, and to 3 when
 * a time update reaches zero; emptying either team drops it back to 0. Attack, score and time
 * events arrive as int arrays. Only the master client resolves kills and sends score, death and
 * time updates, and the handlers here apply those updates to state and UI. Team scores and team
 * membership are seeded from Photon room and player properties at Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ModeTeamDeathMatch : MonoBehaviour
{

    public float RebornAfterHoeManySec = 10;
    /// <summary>
    /// Round length in seconds; entering Status 1 sets RoundEndTime to StartTime plus this, so 420
    /// gives a seven-minute countdown.
    /// </summary>
    public float RoandTime = 420;//atleat 420
    /// <summary>
    /// Reference point for the three-second wait from Status 1 to 2; reset each time both teams
    /// become populated.
    /// </summary>
    private float StartTime;
    /// <summary>
    /// Absolute Time.time at which the round ends; the master derives the broadcast time from it
    /// and other clients rebuild it from each broadcast.
    /// </summary>
    private float RoundEndTime;
    public GameObject PickedTeamUI;
    public InGameController ControllerInGame;
    public TouchScreenInput InputController;
    /// <summary>
    /// Gates all damage handling; set in Start and cleared when the round ends, so hits arriving
    /// afterwards change nothing.
    /// </summary>
    private bool IsAttackAllowed;
    public GameObject LocalPlayer;
    public string[] AddScoreMessage;

    public int Status;// 0-free 1-check 2-game 3 - over

    public Text StatusOnScreen;
    public Text NotificationOnScreen;
    public GameObject TouchScreenButtons;
    private float Temp0;
    /// <summary>
    /// Time of the master's last time broadcast, used to throttle sending to once per second.
    /// </summary>
    private float LastSendTime;
    private bool GameStarted;

    public int TotalLeftTime;
    public float SceneLoadedTime;

    /// <summary>
    /// Set by the first ReadyToMenu run so LeaveRoom is requested at most once.
    /// </summary>
    private bool Lock;

    public GUISkin GUISjin;
    /// <summary>
    /// Ratio of the real screen to the 1280x720 layout used by OnGUI, e.g. 1920x1080 gives 1.5 on
    /// both axes.
    /// </summary>
    Vector3 scale;
    /// <summary>
    /// When true, OnGUI shows the scoreboard without the pause menu and DataWindow lists the sorted
    /// PlayerScoreList.
    /// </summary>
    private bool RoundEnd_ForceTurnOnScoreWindow;
    public GUIStyle ScoreBoardStyle;
    private float baseW = 1280;
    private float baseH = 720;
    string Point = "Point : ";
    Color Default = new Color(1, 1, 1, 1);
    /// <summary>
    /// Filled and sorted by RoundSort; read by DataWindow only once the force flag is set.
    /// </summary>
    private System.Collections.Generic.List<PlayerScore> PlayerScoreList;
    /// <summary>
    /// Vertical spacing between scoreboard rows: row i is drawn at StartSpaceA + ScorboardSpace *
    /// i, so the defaults put row 2 at 131.
    /// </summary>
    public int ScorboardSpace = 46;
    public int StartSpaceA = 39;
    public int StartSpaceB = 320;

    /// <summary>
    /// Recomputed by CountEachTeamPlayer from PlayerTeam; team 0 is A and team 1 is B.
    /// </summary>
    public int TeamAPlayerCount;
    public int TeamBPlayerCount;

    private struct PlayerScore
    {
        public string Name;
        public int Score;
    }

    [Header("InGameGUI")]
    public GameObject ScoreOnTop;
    public Text TimeLeftUI;
    public int TeamAScore;
    public Text TeamAScoreUI;
    public int TeamBScore;
    public Text TeamBScoreUI;
    public Text MyScoreOnScreen;
    /// <summary>
    /// Time.time until which the add-score popup counts as showing; further gains before then
    /// accumulate into GUIScore.
    /// </summary>
    public float ShowTotalTime;
    /// <summary>
    /// Running total displayed in the popup while it stays visible.
    /// </summary>
    int GUIScore;
    string GUIMessage;
    public float AddScoreGUIShowTime;
    public Text AddScoreOnScreen;
    public Text AddScoreText;
    public Animation HeadShotBonus;
    public Animation AddScoreAnim;

    [Header("ResultGUI")]
    public GameObject ResultWindow;
    public Text TeamAScoreResult;
    public Text TeamBScoreResult;
    public Text[] TeamAPlayersName;
    public Text[] TeamBPlayerName;
    public Text[] TeamAPlayersScore;
    public Text[] TeamBPlayersSocre;
    public Text FinalResult;

    [Header("RespawnPoints")]
    public Transform TeamARespawnPoints;
    public Transform TeamBRespawnPoints;

    private void Awake()
    {
        // Fetched in Awake so Start and the event handlers can use it regardless of Start order
        // across components.
        ControllerInGame = gameObject.GetComponent<InGameController>();
    }
    void Start()
    {
        // Firing stays off until PickupCharacter puts the player on a team.
        InputController.Fire = false;
        PickedTeamUI.SetActive(true);
        SceneLoadedTime = Time.time;
        StartTime = Time.time;
        if (LocalPlayer == null)
            LocalPlayer = GameObject.FindGameObjectWithTag("Player");
        // Computed once, so a later resolution change keeps the old scale.
        scale = new Vector3(Screen.width / baseW, Screen.height / baseH, 1);

        // Every health slot starts full at PlayerTotalHealth.
        for (int Temp0 = 0; Temp0 < InGameController.PlayersHealth.Length; Temp0++)
        {
            InGameController.PlayersHealth[Temp0] = ControllerInGame.PlayerTotalHealth;
        }
        IsAttackAllowed = true;

        // Only the Photon path restores state: a player joining mid-round reads current team
        // scores from room properties TAS and TBS and each player's team from property TB.
        if (InGameController.Networking_Method == 0)
        {
            if (PhotonNetwork.room.customProperties.ContainsKey("TAS"))
            {
                TeamAScore = (int)PhotonNetwork.room.customProperties["TAS"];
                TeamAScoreUI.text = TeamAScore + "";
            }
            else
            {
                Debug.LogError("No Team A Score Data");
            }
            if (PhotonNetwork.room.customProperties.ContainsKey("TBS"))
            {
                TeamBScore = (int)PhotonNetwork.room.customProperties["TBS"];
                TeamBScoreUI.text = "" + TeamBScore;
            }
            else
            {
                Debug.LogError("No Team B Score Data");
            }

            foreach (PhotonPlayer aPhotonPlayer in PhotonNetwork.playerList)
            {
                if (aPhotonPlayer.customProperties.ContainsKey("TB"))
                {
                    // Maps the Photon player to the game's player index through IDTransfer_PtoG
                    // before writing that slot's team.
                    int PID = (int)(ControllerInGame.photonNetworking.IDTransfer_PtoG[aPhotonPlayer]);
                    ControllerInGame.PlayerTeam[PID] = (int)aPhotonPlayer.customProperties["TB"];
                }
                else
                {
                    Debug.LogError("Unable to get PID: " + aPhotonPlayer.ID + " Team");
                }
            }

            // If both teams already have players, the round countdown starts immediately instead
            // of waiting for OnPlayerPickTeam.
            CountEachTeamPlayer();
            if (TeamAPlayerCount != 0 && TeamBPlayerCount != 0)
            {
                Status = 1;
                NotificationOnScreen.gameObject.SetActive(false);
                StartTime = Time.time;
                RoundEndTime = StartTime + RoandTime;
            }
        }
    }
    public void OnLocalPlayerReborn()
    {
        // Revives the local player and moves them to a random spawn of their own team.
        LocalPlayer.SendMessage("Relive");
        LocalPlayer.transform.position = GenerateRespawnPoint(ControllerInGame.PlayerTeam[ControllerInGame.MyIndex]);
    }
    /// <summary>
    /// The index must fit both PlayerTeam and PlayersHealth, since the handlers index each of them
    /// with it.
    /// </summary>
    private bool IsPlayerIndexInRange(int PlayerIndex)
    {
        return PlayerIndex >= 0
            && PlayerIndex < ControllerInGame.PlayerTeam.Length
            && PlayerIndex < InGameController.PlayersHealth.Length;
    }
    /// <summary>
    /// AttackData holds [attacker, victim, damage, reason]. Short or out-of-range packets are
    /// dropped before any array is touched. Hits on a dead victim, hits while attacks are locked,
    /// and same-team hits are all ignored, except self damage (the kill zone, DeadTrigger), which
    /// kills as a suicide.
    /// </summary>
    void OnSomeOneAttacked(int[] AttackData)
    {
        if (AttackData == null || AttackData.Length < 4)
        {
            return;
        }
        int Attacker = AttackData[0];
        int Victim = AttackData[1];
        int Damage = AttackData[2];
        int DamageReason = AttackData[3];
        if (!IsPlayerIndexInRange(Attacker) || !IsPlayerIndexInRange(Victim))
        {
            return;
        }
        // A victim already marked dead is ignored, so hits arriving after a kill cannot trigger a
        // second kill.
        if (!ControllerInGame.IsPlayerDead[Victim])
        {
            if (IsAttackAllowed)
            {
                // Teammates cannot hurt each other, but attacker equal to victim passes so self
                // damage still applies.
                if (ControllerInGame.PlayerTeam[Victim] != ControllerInGame.PlayerTeam[Attacker] || Attacker == Victim)
                {
                    // New health is computed from the stored value and only broadcast through
                    // SendSyncronizeHealth; nothing here writes PlayersHealth directly. E.g. 100
                    // health and 30 damage sends 70, while 120 damage gives -20 and enters the
                    // kill path.
                    int currentHealth = InGameController.PlayersHealth[Victim];
                    currentHealth -= Damage;
                    if (currentHealth <= 0)
                    {
                        if (!ControllerInGame.IsPlayerDead[Victim])
                        {
                            // Only the master client credits the kill, so each kill is scored once
                            // however many clients receive the attack.
                            if (ControllerInGame.MyIndex == ControllerInGame.GetMasterClient())
                            {
                                // Marked dead before any message goes out, so a repeated packet
                                // for this victim stops at the check above.
                                ControllerInGame.IsPlayerDead[Victim] = true;
                                string AttackerName = ControllerInGame.PlayerNames[Attacker];
                                string VictimName = ControllerInGame.PlayerNames[Victim];
                                int TotalAttackerScore;
                                int NewTeamScore = -1;

                                // Attacker equal to victim is self damage (the kill zone): no score.
                                if (Attacker != Victim)
                                {
                                    // Reason 8 takes the path logged with a [HeadShot] prefix and
                                    // is worth 150 points instead of 100, for both the attacker
                                    // and the attacker's team.
                                    if (DamageReason == 8)
                                    {
                                        // Scores are sent as absolute totals, e.g. 300 becomes 450
                                        // and team A at 1200 becomes 1350; a team index other than
                                        // 0 or 1 leaves NewTeamScore at -1.
                                        TotalAttackerScore = ControllerInGame.EveryPlayerScore[Attacker] + 150;
                                        switch (ControllerInGame.PlayerTeam[Attacker])
                                        {
                                            case 0:
                                                NewTeamScore = TeamAScore + 150;
                                                break;
                                            case 1:
                                                NewTeamScore = TeamBScore + 150;
                                                break;
                                        }
                                        // The last argument selects the popup message in
                                        // OnScoreUpdated; 1 also plays the head-shot animation.
                                        ControllerInGame.SendNewScore(Attacker, TotalAttackerScore, 1);//color yello
                                        ControllerInGame.SendNewTeamScore(ControllerInGame.PlayerTeam[Attacker], NewTeamScore);
                                        AddMessage("[HeadShot] " + AttackerName + " Killed " + VictimName, true);
                                    }
                                    else
                                    {
                                        TotalAttackerScore = ControllerInGame.EveryPlayerScore[Attacker] + 100;
                                        switch (ControllerInGame.PlayerTeam[Attacker])
                                        {
                                            case 0:
                                                NewTeamScore = TeamAScore + 100;
                                                break;
                                            case 1:
                                                NewTeamScore = TeamBScore + 100;
                                                break;
                                        }
                                        ControllerInGame.SendNewScore(Attacker, TotalAttackerScore, 0);
                                        ControllerInGame.SendNewTeamScore(ControllerInGame.PlayerTeam[Attacker], NewTeamScore);
                                        AddMessage(AttackerName + " Killed " + VictimName, true);
                                    }
                                }
                                else
                                {
                                    if (ControllerInGame.MyIndex == ControllerInGame.GetMasterClient())
                                    {
                                        AddMessage(AttackerName + " commit suicide.", true);
                                    }
                                }
                                if (ControllerInGame.MyIndex == ControllerInGame.GetMasterClient())
                                {
                                    // The death is only announced by the master, matching the kill
                                    // crediting above.
                                    ControllerInGame.SendPutPlayerDie(Victim);
                                }
                            }
                        }
                    }
                    // Health is synced for every accepted hit, fatal or not, with the attacker
                    // passed along.
                    ControllerInGame.SendSyncronizeHealth(Victim, currentHealth, Attacker);
                }
            }
        }
    }
    void OnScoreUpdated(int[] NewScoreData)
    {
        if (NewScoreData == null || NewScoreData.Length < 3)
        {
            return;
        }
        int PlayerIndex = NewScoreData[0];
        int NewScore = NewScoreData[1];
        int ColorMsg = NewScoreData[2];
        // ColorMsg indexes AddScoreMessage, so out-of-range values are dropped along with bad
        // player indices.
        if (!IsPlayerIndexInRange(PlayerIndex) || ColorMsg < 0 || ColorMsg >= AddScoreMessage.Length)
        {
            return;
        }
        // Scores arrive as totals, so the popup amount is the difference: 300 to 450 shows +150.
        int OldScore = ControllerInGame.EveryPlayerScore[PlayerIndex];
        ControllerInGame.EveryPlayerScore[PlayerIndex] = NewScore;
        if (PlayerIndex == ControllerInGame.MyIndex)
        {
            CurrentPlayerScoreGUI(NewScore - OldScore, ColorMsg);
        }
    }
    /// <summary>
    /// Payload is [team, absolute score]; team indices other than 0 and 1 are ignored.
    /// </summary>
    public void OnTeamScoreUpdate(int[] NewScoreData)
    {
        if (NewScoreData == null || NewScoreData.Length < 2)
        {
            return;
        }
        int TeamIndex = NewScoreData[0];
        int Score = NewScoreData[1];
        switch (TeamIndex)
        {
            case 0:
                TeamAScore = Score;
                TeamAScoreUI.text = Score + "";
                break;
            case 1:
                TeamBScore = Score;
                TeamBScoreUI.text = "" + Score;
                break;
        }
    }
    public void OnPlayerPickTeam()
    {
        CountEachTeamPlayer();
        // Starts the round only from Status 0, so a new pick during a running round does not
        // restart the timer.
        if (TeamAPlayerCount != 0 && TeamBPlayerCount != 0 && Status == 0)
        {
            Status = 1;
            StartTime = Time.time;
            RoundEndTime = StartTime + RoandTime;
            NotificationOnScreen.gameObject.SetActive(false);
        }
    }

    public void OnPlayerLeft(int LeftPlayerIndex)
    {
        // If either side empties, the round falls back to waiting and the notification is shown
        // again.
        CountEachTeamPlayer();
        if (TeamAPlayerCount == 0 || TeamBPlayerCount == 0)
        {
            Status = 0;
            NotificationOnScreen.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Slots whose team is neither 0 nor 1 are not counted on either side.
    /// </summary>
    private void CountEachTeamPlayer()
    {
        int TotalPlayerA = 0;
        int TotalPlayerB = 0;
        for (int Temp0 = 0; Temp0 < ControllerInGame.PlayerTeam.Length; Temp0++)
        {
            if (ControllerInGame.PlayerTeam[Temp0] == 0)
            {
                TotalPlayerA++;
            }
            if (ControllerInGame.PlayerTeam[Temp0] == 1)
            {
                TotalPlayerB++;
            }
        }
        TeamAPlayerCount = TotalPlayerA;
        TeamBPlayerCount = TotalPlayerB;
    }

    public void PickupCharacter(int PickedIndex)
    {
        CountEachTeamPlayer();
        if (PickedIndex == 0)
        {
            // Balance rule: a team already ahead by one or more, or holding more than 3 players,
            // refuses the pick. With A=2 and B=1, choosing A is refused.
            if (TeamAPlayerCount - TeamBPlayerCount >= 1 || TeamAPlayerCount > 3)
            {
                return;
            }
        }
        if (PickedIndex == 1)
        {
            if (TeamBPlayerCount - TeamAPlayerCount >= 1 || TeamBPlayerCount > 3)
            {
                return;
            }
        }

        Debug.Log("Have Picked Character : " + PickedIndex);
        // Spawns the local character for the picked team and reports the pick before the team UI
        // is hidden.
        ControllerInGame.InitiateMyselfRemote(PickedIndex, 0);
        ControllerInGame.UpdateTeamStatus(PickedIndex, 1);
        PickedTeamUI.SetActive(false);
        if (TouchScreenInput.IsUsingMobileInput)
        {
            TouchScreenButtons.SetActive(true);
        }
        // Firing is re-enabled here after being turned off in Start.
        InputController.Fire = true;
        // Places the player at a random spawn of the chosen team.
        LocalPlayer.transform.position = GenerateRespawnPoint(PickedIndex);

    }

    /// <summary>
    /// Drives the status text and the 1-to-2 transition each frame, and lets the master broadcast
    /// remaining time.
    /// </summary>
    void Update()
    {
        switch (Status)
        {
            case 0:
                StatusOnScreen.text = MultiLan.AllStr[291];
                StatusOnScreen.font = MultiLan.GeneralFont[MultiLan.Lan];
                break;
            case 1:
                StatusOnScreen.text = MultiLan.AllStr[292];
                StatusOnScreen.font = MultiLan.GeneralFont[MultiLan.Lan];
                // Three seconds after StartTime the round moves to Status 2.
                if (StartTime + 3 < Time.time)
                {
                    Status = 2;
                }
                break;
            case 2:
                StatusOnScreen.text = "";
                break;
            case 3:
                //Wait For A While
                break;
        }
        // Checked every frame, but LastSendTime advances only when the master actually sends, so
        // sending resumes immediately after becoming master.
        if (Time.time >= LastSendTime + 1)//Send Each 1 Sec
        {
            if (Status == 2)
            {
                if (ControllerInGame.MyIndex == ControllerInGame.GetMasterClient())
                {
                    LastSendTime = Time.time;
                    // Remaining time is truncated to whole seconds, e.g. 419.7 is sent as 419.
                    ControllerInGame.SendTime((int)(RoundEndTime - Time.time));
                }
            }
        }
    }


    /// <summary>
    /// Collects the direct children of the team's parent transform and returns one at random; the
    /// integer Random.Range upper bound is exclusive, so every child can be chosen.
    /// </summary>
    Vector3 GenerateRespawnPoint(int TeamBelongTo)
    {
        System.Collections.Generic.List<Transform> AviableSpawn = new System.Collections.Generic.List<Transform>();
        switch (TeamBelongTo)
        {
            case 0:
                foreach (Transform aR in TeamARespawnPoints)
                {
                    AviableSpawn.Add(aR);
                }
                break;
            case 1:
                foreach (Transform aR in TeamBRespawnPoints)
                {
                    AviableSpawn.Add(aR);
                }
                break;

        }

        return AviableSpawn[Random.Range(0, AviableSpawn.Count)].position;
    }

    IEnumerator WaitAndStart()
    {
        // Picks one of the controller's general spawn places, not a team spawn.
        int Points = ControllerInGame.HowManySpawnPoint;
        int r = Random.Range(0, Points);
        LocalPlayer.transform.position = ControllerInGame.SpawnPlaces[r].position;


        // Walking and running stay locked for seven seconds before control returns.
        LocalPlayer.GetComponent<LWCharacterController>().IsLockWalk = true;
        LocalPlayer.GetComponent<LWCharacterController>().IsLockRun = true;
        yield return new WaitForSeconds(7);
        LocalPlayer.GetComponent<LWCharacterController>().IsLockWalk = false;
        LocalPlayer.GetComponent<LWCharacterController>().IsLockRun = false;
        // Status passes through 3 and ends at 4, a value Update's switch has no case for.
        Status = 3;

        Status = 4;
        StatusOnScreen.text = "";
        yield return new WaitForSeconds(1.5f);
        // Attacks are re-allowed only after an extra 1.5 seconds.
        IsAttackAllowed = true;
    }

    public void OnTimeUpdated(int TimeGot)
    {
        // The first time update marks this client as ready to take over as master.
        if (!ControllerInGame.IsReadyToBeMasterClient)
        {
            ControllerInGame.IsReadyToBeMasterClient = true;
        }
        if (TimeGot >= 0)
        {
            // Non-master clients rebuild RoundEndTime from each broadcast, so a client that
            // becomes master continues the same countdown.
            if (ControllerInGame.MyIndex != ControllerInGame.GetMasterClient())//sync the time
            {
                RoundEndTime = (Time.time + TimeGot);
            }
            TotalLeftTime = TimeGot;
            TimeLeftUI.text = "" + TotalLeftTime;
        }
        // A value of 0 both updates the display and ends the round; the Status 2 check makes the
        // end run only once.
        if (TimeGot <= 0)
        {
            if (Status == 2)
            {
                    Xpmanager.IsCaculateAndSaveXp = true;
                    // The local player's final score is handed to Xpmanager as the XP to add.
                    Xpmanager.XpToAdded = ControllerInGame.EveryPlayerScore[ControllerInGame.MyIndex];
                    Status = 3;
                    IsAttackAllowed = false;
                    ScoreOnTop.SetActive(false);
                    ResultWindow.SetActive(true);//win or lose
                    TeamAScoreResult.text = "" + TeamAScore;
                    TeamBScoreResult.text = "" + TeamBScore;
                    int TeamAIndex = 0;
                    int TeamBIndex = 0;
                    // Names and scores fill the result rows in slot order, team by team, using
                    // separate row counters.
                    for (int Temp0 = 0; Temp0 < 18; Temp0++)
                    {
                        if (ControllerInGame.PlayerTeam[Temp0] == 0)
                        {
                            TeamAPlayersName[TeamAIndex].text = ControllerInGame.PlayerNames[Temp0];
                            TeamAPlayersScore[TeamAIndex].text = "" + ControllerInGame.EveryPlayerScore[Temp0];
                            TeamAIndex++;
                        }
                        if (ControllerInGame.PlayerTeam[Temp0] == 1)
                        {
                            TeamBPlayerName[TeamBIndex].text = ControllerInGame.PlayerNames[Temp0];
                            TeamBPlayersSocre[TeamBIndex].text = "" + ControllerInGame.EveryPlayerScore[Temp0];
                            TeamBIndex++;
                        }
                    }
                    // Equal team scores fall through to the third result string.
                    if (TeamAScore > TeamBScore)
                    {
                        FinalResult.text = MultiLan.AllStr[293];
                    }
                    else if (TeamAScore < TeamBScore)
                    {
                        FinalResult.text = MultiLan.AllStr[294];
                    }
                    else
                    {
                        FinalResult.text = MultiLan.AllStr[295];
                    }
                    // The room is left five seconds after the results appear.
                    StartCoroutine(ReadyToMenu());
            }
        }
    }

    IEnumerator ReadyToMenu()
    {
        yield return new WaitForSeconds(5);
        if (Lock == false)
        {
            Lock = true;
            ControllerInGame.LeaveRoom();
        }
    }

    void CurrentPlayerScoreGUI(int Score, int MessageIndex)
    {
        // Gains inside the visible window add up: with a 2 s show time, +100 at t=10 and +150 at
        // t=11 show +250 and extend visibility to t=13.
        if (ShowTotalTime > Time.time)
        {
            GUIScore += Score;
        }
        else
        {
            GUIScore = Score;
        }
        // Each gain pushes the hide deadline forward by AddScoreGUIShowTime.
        ShowTotalTime = Time.time + AddScoreGUIShowTime;
        GUIMessage = AddScoreMessage[MessageIndex];
        AddScoreOnScreen.enabled = true;
        AddScoreText.enabled = true;
        AddScoreOnScreen.text = "+" + GUIScore;
        AddScoreText.text = GUIMessage;
        AddScoreAnim.Stop();
        AddScoreAnim.Play("AddScoreUI");
        // Message index 1 also plays the head-shot bonus animation.
        if (MessageIndex == 1)
        {
            HeadShotBonus.Stop();
            HeadShotBonus.Play("HeadShotBonusUI");
        }
        MyScoreOnScreen.text = "Points: " + ControllerInGame.EveryPlayerScore[ControllerInGame.MyIndex];
        // Each gain schedules its own hide check slightly after the show time; only a check that
        // finds the deadline passed hides the popup.
        StartCoroutine(HideAddScoreUI(AddScoreGUIShowTime + 0.3f));
    }
    IEnumerator HideAddScoreUI(float CheckAfter)
    {
        yield return new WaitForSeconds(CheckAfter);
        // In the example above, the check at t=12.3 sees the deadline at 13 and leaves the popup,
        // while the one at t=13.3 hides it.
        if (ShowTotalTime < Time.time)
        {
            AddScoreOnScreen.enabled = false;
            AddScoreText.enabled = false;
        }
    }

    void OnGUI()
    {
        // Everything below is laid out in 1280x720 coordinates and scaled to the real screen.
        GUI.matrix = Matrix4x4.Scale(scale);
        GUI.skin = GUISjin;
        // The scoreboard appears while the pause menu's scoreboard is open, or always once the
        // round-end flag is set.
        if ((InGamePausedMenu.control && InGamePausedMenu.SBool) || RoundEnd_ForceTurnOnScoreWindow)
        { 
            GUI.Window(0, new Rect(200, 110, 900, 570), DataWindow, "ScoreBoard");
        }
    }

    void DataWindow(int Id)
    {
        ScoreBoardStyle.font = MultiLan.GeneralFont[MultiLan.Lan];
        GUI.Label(new Rect((120), 10, 100, 36), MultiLan.AllStr[4], ScoreBoardStyle);
        GUI.Label(new Rect((600), 10, 80, 36), MultiLan.AllStr[5], ScoreBoardStyle);
        int ShowIndex = 0;
        // During play, joined slots are listed unsorted in slot order.
        if (!RoundEnd_ForceTurnOnScoreWindow)
        {
            for (int Temp0 = 0; Temp0 < ControllerInGame.HowManyPlayers + 5; Temp0++)
            {
                // HasJoined is scanned up to HowManyPlayers + 5 slots; each joined slot gets the
                // next row.
                if (gameObject.GetComponent<InGameController>().HasJoined[Temp0])
                {
                    GUI.Label(new Rect((140), StartSpaceA + ScorboardSpace * ShowIndex, 600, 36), "" + ControllerInGame.PlayerNames[Temp0]);
                    GUI.Label(new Rect((610), StartSpaceA + ScorboardSpace * ShowIndex, 600, 36), "" + ControllerInGame.EveryPlayerScore[Temp0]);
                    ShowIndex++;
                }
            }
        }
        else
        {
            // After RoundSort, the pre-sorted list is drawn instead.
            for (int Temp0 = 0; Temp0 < PlayerScoreList.Count; Temp0++)
            {
                GUI.Label(new Rect((140), StartSpaceA + ScorboardSpace * ShowIndex, 600, 36), "" + PlayerScoreList[Temp0].Name);
                GUI.Label(new Rect((610), StartSpaceA + ScorboardSpace * ShowIndex, 600, 36), "" + PlayerScoreList[Temp0].Score);
                ShowIndex++;
            }
        }
    }
    void AddMessage(string Message, bool NetWorking)
    {
        ControllerInGame.AddMessageToLog(Message, NetWorking);
    }
    /// <summary>
    /// Snapshots joined players' names and scores, sorts them highest first, then forces the
    /// scoreboard on.
    /// </summary>
    void RoundSort()
    {
        PlayerScoreList = new System.Collections.Generic.List<PlayerScore>();
        // Only the first HowManyPlayers slots are considered here.
        for (int Temp0 = 0; Temp0 < ControllerInGame.HowManyPlayers; Temp0++)
        {
            if (ControllerInGame.HasJoined[Temp0])
            {
                PlayerScore MyPlayerScore;
                MyPlayerScore = new PlayerScore();
                MyPlayerScore.Name = ControllerInGame.PlayerNames[Temp0];
                MyPlayerScore.Score = ControllerInGame.EveryPlayerScore[Temp0];
                PlayerScoreList.Add(MyPlayerScore);
            }
        }
        // Bubble sort repeated Count times; swapping only on strictly greater keeps tied players
        // in slot order.
        for (int Temp0 = 0; Temp0 < PlayerScoreList.Count; Temp0++)
        {
            for (int Temp1 = 1; Temp1 < PlayerScoreList.Count; Temp1++)
            {
                if (PlayerScoreList[Temp1].Score > PlayerScoreList[Temp1 - 1].Score)
                {
                    PlayerScore PS = PlayerScoreList[Temp1 - 1];
                    PlayerScoreList[Temp1 - 1] = PlayerScoreList[Temp1];
                    PlayerScoreList[Temp1] = PS;
                }
            }
        }
        // Set last so DataWindow never reads a list that is still being built.
        RoundEnd_ForceTurnOnScoreWindow = true;
    }
}
