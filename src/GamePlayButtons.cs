/*
 * Runs the in-race menus: it activates the chosen car, applies the saved volume setting, and
 * handles pause, resume, scene changes, sound and steering choices. Volume is kept as a code in
 * GameManager.Instance.sounds (1 full, 2 half, 3 off). Start and ResumeBtn turn that code into
 * AudioListener.volume, and the three sound buttons write it. Opening a panel freezes the game
 * with Time.timeScale = 0, and its close button sets it back to 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GamePlayButtons : MonoBehaviour
{
    /// <summary>
    /// Because this is static, it keeps counting across scene loads and is shared by every instance
    /// of this class. MainMenu keeps its own separate counter.
    /// </summary>
    public static int Counter = 0;
    public RCCCarControllerV2 carScript;
    public GameObject Loading;
    public GameObject PausePanel;
    public GameObject PopUp;
    public Button SoundFull;
    public Button SoundSlow;
    public Button SoundOff;
    public GameObject Map;
    public GameObject Car1;
    public GameObject SoundsPanel;
    public GameObject ControlPanel;
    public Button Tilt;
    public Button Steering;
    public Button Button;

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so without this reset a scene entered
        // from a paused panel would start frozen.
        Time.timeScale = 1;
        PopUp.SetActive(true);
        // Only vehicle 1 is handled here: Car1 is turned on, and the camera and the minimap are
        // both pointed at its transform.
        if (GameManager.Instance.Vehicle == 1)
        {
            Car1.SetActive(true);
            GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Car1.transform;
            Map.GetComponent<MapCanvasController>().playerTransform = Car1.transform;
        }
        // Each branch sets the volume for its code and disables the button of the active setting,
        // leaving the other two clickable. A code outside 1 to 3 leaves the volume and the buttons
        // unchanged.
        if (GameManager.Instance.sounds == 1)
        {
            AudioListener.volume = 1f;
            SoundFull.interactable = false;
            SoundSlow.interactable = true;
            SoundOff.interactable = true;
        }
        if (GameManager.Instance.sounds == 2)
        {
            AudioListener.volume = 0.5f;
            SoundFull.interactable = true;
            SoundSlow.interactable = false;
            SoundOff.interactable = true;
        }
        if (GameManager.Instance.sounds == 3)
        {
            AudioListener.volume = 0f;
            SoundFull.interactable = true;
            SoundSlow.interactable = true;
            SoundOff.interactable = false;
        }
    }

    void Update()
    {
        // These keys set the volume while held but never store it in GameManager.Instance.sounds,
        // so ResumeBtn or the next scene restores the stored level.
        if (Input.GetKey(KeyCode.M))
            AudioListener.volume = 0f;
        if (Input.GetKey(KeyCode.P))
            AudioListener.volume = 1f;
        if (Input.GetKey(KeyCode.H))
            AudioListener.volume = 0.5f;
    }

    public void PauseBtn() 
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        AudioListener.volume = 0;
        AdsCall();
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
        // Turns the stored code back into a volume: 3 gives 0, 2 gives 0.5, and 1 or any other
        // value gives 1.
        AudioListener.volume = GameManager.Instance.sounds == 3 ? 0f : GameManager.Instance.sounds == 2 ? 0.5f : 1f;
    }

    public void NextBtn()
    {
        Application.LoadLevel("LevelsScene");
        Loading.SetActive(true);
        AdsCall();
    }

    public void ReplayBtn()
    {
        Application.LoadLevel("LevelsScene");
        Loading.SetActive(true);
    }

    public void MainMenuBtn()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
        Loading.SetActive(true);
        AdsCall();
    }

    public void OKBtn()
    {
        Time.timeScale = 1;
        PopUp.SetActive(false);
        // The race timer only starts counting down once the opening PopUp is dismissed here.
        GameObject.Find("RCCCanvas").GetComponent<timerscript>().enabled = true;
    }

    public void OK2Btn()
    {
        Time.timeScale = 1;
        GameObject.Find("RCCCanvas").GetComponent<timerscript>().enabled = true;
    }

    public void SoundsBtn()
    {
        SoundsPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void ControlBtn()
    {
        ControlPanel.SetActive(true);
        // Silences the GamePlay audio source while the controls panel is open. BackBtnControl
        // turns it back on.
        GameObject.Find("GamePlay").GetComponent<AudioSource>().enabled = false;
        Time.timeScale = 0;
    }

    public void BackBtnSounds()
    {
        SoundsPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void BackBtnControl()
    {
        ControlPanel.SetActive(false);
        GameObject.Find("GamePlay").GetComponent<AudioSource>().enabled = true;
        Time.timeScale = 1;
    }

    public void SoundFullBtn()
    {
        AudioListener.volume = 1f;
        SoundFull.interactable = false;
        SoundSlow.interactable = true;
        SoundOff.interactable = true;
        // Storing the code lets ResumeBtn and the Start of later scenes apply the same setting.
        GameManager.Instance.sounds = 1;
        GameObject.Find("Sound").GetComponent<AudioSource>().Play();
    }

    public void SoundSlowBtn()
    {
        AudioListener.volume = 0.5f;
        SoundFull.interactable = true;
        SoundSlow.interactable = false;
        SoundOff.interactable = true;
        GameManager.Instance.sounds = 2;
        GameObject.Find("Sound").GetComponent<AudioSource>().Play();
    }

    public void SoundOffBtn()
    {
        AudioListener.volume = 0f;
        SoundFull.interactable = true;
        SoundSlow.interactable = true;
        SoundOff.interactable = false;
        GameManager.Instance.sounds = 3;
        GameObject.Find("Sound").GetComponent<AudioSource>().Play();
    }

    public void button(string mode)
    {
        // Any mode string other than these three changes nothing. LftRigjtBtns clears both
        // steering flags.
        if (mode == "steering")
        {
            carScript.steeringWheelControl = true;
            carScript.useAccelerometerForSteer = false;
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        }
        if (mode == "tilt")
        {
            carScript.useAccelerometerForSteer = true;
            carScript.steeringWheelControl = false;
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        }
        if (mode == "LftRigjtBtns")
        {
            carScript.useAccelerometerForSteer = false;
            carScript.steeringWheelControl = false;
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        }
    }

    public void AdsCall()
    {
        // The first call tries a Unity Ads video, the second shows the AdmobAds interstitial, and
        // later calls do nothing. Counter rises even when no Unity ad was ready, so that first
        // chance is used up either way.
        if (Counter == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            Counter++;
        }
        else if (Counter == 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
            Counter++;
        }
    }
}
