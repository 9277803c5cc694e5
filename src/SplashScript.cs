using System.Collections;
using UnityEngine;

public class SplashScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(waittoload());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator waittoload()
    {
        // Waits three seconds of scaled time, then loads the main menu scene by name.
        yield return new WaitForSeconds(3);
        Application.LoadLevel("MainMenu");
    }
}
