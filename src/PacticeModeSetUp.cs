/*
 * Configures practice mode: buttons cycle the map, bot count and bot difficulty, and Launch fades
 * the screen, copies the choices into OfflineManager and loads the scene. BOTNumber and
 * PracticeModeBotDifficulty are static, so PracticeMode_GenerateBOT can read the bot count after
 * the load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PacticeModeSetUp : MonoBehaviour {


    public GameObject Fader;

    public string[] MapsName;

    int MapIndex;

    public Text MapDisplayText;

    public Text BotNumText;


    public string[] DifficultyStr;

    public Text DifficultyText;


    void Start()
    {
        // Difficulty resets to 2 each time the panel starts, while BOTNumber keeps its last value.
        PracticeModeBotDifficulty = 2;
        Fader.SetActive(false);
        BotNumText.text = "" + BOTNumber;

        // MapsName needs at least three entries and DifficultyStr at least five, which is the
        // range the difficulty cycle uses.
        MapsName[0] = MultiLan.AllStr[143];

        MapsName[1] = MultiLan.AllStr[144];

        MapsName[2] = MultiLan.AllStr[145];


        DifficultyStr[0] = MultiLan.AllStr[151];
        DifficultyStr[1] = MultiLan.AllStr[152];
        DifficultyStr[2] = MultiLan.AllStr[153];
        DifficultyStr[3] = MultiLan.AllStr[154];
        DifficultyStr[4] = MultiLan.AllStr[155];
        DifficultyText.text = DifficultyStr[PracticeModeBotDifficulty];
        
    }

    public void OnChangeMap()
    {
        MapIndex++;

        if (MapIndex >= MapsName.Length)
        {
            MapIndex = 0;
        }


        MapDisplayText.text = MapsName[MapIndex];
        
    }

    public static int BOTNumber = 2;

    public void OnBOTNumberChanged()
    {
        BOTNumber++;

        // Cycles 0 to 6 inclusive: from 6 a press gives 7, which wraps to 0.
        if (BOTNumber > 6)
        {
            BOTNumber = 0;
        }

        BotNumText.text = "" + BOTNumber;
    }

    public static int PracticeModeBotDifficulty = 2;

    public void OnBotDifficultyChange()
    {
        PracticeModeBotDifficulty++;

        // Cycles 0 to 4, matching the five difficulty labels.
        if (PracticeModeBotDifficulty >= 5)
        {
            PracticeModeBotDifficulty = 0;
        }

        DifficultyText.text = DifficultyStr[PracticeModeBotDifficulty];

    }


    public void OnLaunchButtomPressed()
    {
        Fader.SetActive(true);

        Fader.SendMessage("FadeOut", (object)0.0f);

        StartCoroutine(LoadTheScene());

    }

    IEnumerator LoadTheScene()
    {
        yield return new WaitForSeconds(0.1f);

        Fader.SendMessage("FadeIn", 1.0f);

        // Waits for the fade before the static settings are written and the scene load starts.
        yield return new WaitForSeconds(1.0f);

        OfflineManager.BOTNumbers = BOTNumber;

        OfflineManager.IsOffline = true;

        OfflineManager.BOTDifficulty = PracticeModeBotDifficulty;


        LoadScneneUtility.LoadSceneWithLoadingScreen(1, MapIndex, -1);
    }


    ////////////////////////////////////////////////////

    public GameObject TrainingMainMenu;

    public GameObject TrainingPanel;

    public void OnBackButtonPressed()
    {
        TrainingPanel.SetActive(true);

        this.gameObject.SetActive(false);

        ToolBar_Back.ObjWithBackFun = TrainingMainMenu;
    }
}
