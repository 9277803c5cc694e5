/*
 * Leads the player through Destinations one at a time, with only the current entry active.
 * Reaching a Dest or FinalDest trigger adds 10 to TotalCoins, removes that trigger's map marker
 * and activates the next entry. Once index passes the last entry, Update starts waittoend, which
 * reports completion. A FinalDest hit also reports completion itself and stops the timer.
 */
using UnityEngine;
using System.Collections;

public class TestLoopLogicSript : MonoBehaviour
{
    public GameObject[] Destinations;
    public int index;

    // Use this for initialization
    void Start()
    {
        index = 0;
        // Shows Destinations[0] and hides the rest.
        ActiveNextGOB(index);
    }

    // Update is called once per frame
    void Update()
    {
        // waittoend disables this component before it yields, so this branch starts the coroutine
        // only once.
        if(index >= Destinations.Length)
        {
            StartCoroutine(waittoend());
        }

        // The L key advances just like a Dest trigger, but gives no coins and plays no sound.
        if (Input.GetKeyDown(KeyCode.L))
        {
            index++;
            if (index < Destinations.Length)
            {
                ActiveNextGOB(index);
            }
            print(index);
        }
    }
    IEnumerator waittoend()
    {
        Debug.Log("Level COmplete");
        enabled = false;
        GameObject.Find("SuccessSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2);
        GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelComplete();
    }
    /// <summary>
    /// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so the waits here
    /// delay only the rest of this trigger's handling.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider trig)
    {
        if (trig.gameObject.tag == "Dest")
        {
            Debug.Log("check");
            GameObject.Find("Coin1").GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10);
            Destroy(trig.gameObject.GetComponent<MapMarker>());
            Debug.Log("check");
            // index advances only after this short wait, so the next destination appears 0.05
            // seconds after the pickup.
            yield return new WaitForSeconds(0.05f);
            index++;
            if (index < Destinations.Length)
            {
                ActiveNextGOB(index);
            }
            print(index);
        }
        if (trig.gameObject.tag == "FinalDest")
        {
            GameObject.Find("Coin").GetComponent<AudioSource>().Play();
            GameObject.Find("Coin1").GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10);
            Destroy(trig.gameObject.GetComponent<MapMarker>());
            index++;
            if (index < Destinations.Length)
            {
                ActiveNextGOB(index);
            }
            print(index);
            Destroy(trig.gameObject, 1);
            yield return new WaitForSeconds(1);
            // Making the body kinematic stops physics from moving the player's car once the level
            // is done.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelComplete();
            GameObject.Find("RCCCanvas").GetComponent<timerscript>().enabled = false;
        }
    }

    /// <summary>
    /// For an in-range index exactly one entry stays active. For example, current = 2 of 4 turns on
    /// entry 2 and turns off entries 0, 1 and 3.
    /// </summary>
    void ActiveNextGOB(int current)
    {
        for (int i = 0; i < Destinations.Length; i++)
        {
            if (i == current)
            {
                Destinations[i].SetActive(true);
            }
            else
            {
                Destinations[i].SetActive(false);
            }
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Health")
        {
            print(col.collider.gameObject.name);
        }
        if (col.collider.tag == "Hurdles")
        {
            print(col.collider.gameObject.name);
            GameObject.Find("Crash").GetComponent<AudioSource>().Play();

        }
    }
}
