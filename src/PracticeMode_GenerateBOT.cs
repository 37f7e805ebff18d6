using UnityEngine;

public class PracticeMode_GenerateBOT : MonoBehaviour {

    public GameObject[] BOT;

    public Transform[] Places;

    public bool[] Marker; // use to test if a place aleady used

	// Use this for initialization
	void Start () {

        // One flag per place, so no two bots share a spawn point.
        Marker = new bool[Places.Length];

        for (int i = 0; i < Marker.Length; i++)
        {
            Marker[i] = false;
        }


        for (int j = 0; j < PacticeModeSetUp.BOTNumber; j++)
        {
            //get random place
            int Number = Random.Range(0,Places.Length);


            // Redraws until it finds a free place. If BOTNumber is larger than Places.Length, this
            // loop never ends.
            while (Marker[Number] == true)
            {
                Number = Random.Range(0, Places.Length);
            }


            Marker[Number] = true;


            //change the location

            BOT[j].SetActive(true);

            // The first BOTNumber entries of BOT are enabled in order; any others keep their scene
            // state.
            BOT[j].transform.position = Places[Number].position;
            
        }



	}
	

}
