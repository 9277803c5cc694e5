/*
 * Counts time down each frame and shows it as mm:ss; for example, 125.7 shows 02:05. At zero or
 * below it calls LevelFail on every frame while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class timerscript : MonoBehaviour {

    public float time;
    public Text timetext;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

        time -= Time.deltaTime;
        int min = (int)time / 60;
        int sec = (int)time % 60;

        if (time > 0)
        {
            timetext.text = string.Format("{0:00}:{1:00}", min, sec);

        }
        else
        {

            GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelFail();

            timetext.text = "00:00";

        }
	}
}
