/*
 * Ends the level from the truck's triggers. A StopingPoint hides the object named Cylinder and
 * reports completion at once, while Water plays that water object's sound and reports failure one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class TruckCols : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    IEnumerator OnTriggerEnter(Collider trig)
    {
        if (trig.gameObject.tag == "StopingPoint")
        {
            print("Succeed");
            GameObject.Find("Cylinder").SetActive(false);
            GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelComplete();
        }
        if(trig.gameObject.tag == "Water")
        {
            print("Paani");
            trig.gameObject.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1);
            GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelFail();
        }
    }
}
