/*
 * Pauses and resumes the whole mix. AllStop shows this overlay sprite and pauses the PresetScr
 * timer. It saves and clears output recording and notes which ABC players and the mic were playing
 * before pausing every ABC, fx, mic and demos source. AllGo, also run on click, restores those
 * saved states, so it relies on an earlier AllStop.
 */
using UnityEngine;

public class pauser : MonoBehaviour {

    public GameObject mic;
    public GameObject timer;
    /// <summary>
    /// Slots 0–35 hold each ABC player's isPlaying by its position in the find result; slot 36
    /// holds the mic.
    /// </summary>
    private bool[] wasPlaying = new bool[37];

    private bool forrec;	
	void Start () {
		
	}

    public void AllStop()
    {
        GetComponent<UISprite>().alpha = 1;

        timer.GetComponent<PresetScr>().pause = true;
        // Saved before clearing so AllGo can restore it; AllGo without a prior AllStop restores
        // false.
        forrec = Camera.main.GetComponent<AudioListenerRecorder>().recOutput;
        Camera.main.GetComponent<AudioListenerRecorder>().recOutput = false;
        PlayerPrefs.SetInt("RecNow", 0);

        int os = 0;
        GameObject[] objectsABC = GameObject.FindGameObjectsWithTag("ABC");
        foreach (GameObject objABC in objectsABC)
        {
            wasPlaying[os] = objABC.GetComponent<Player>().isPlaying;
            objABC.GetComponent<Player>().isPlaying = false;
            objABC.GetComponent<AudioSource>().Pause();
            os++;
        }

        GameObject[] objectsFX = GameObject.FindGameObjectsWithTag("fx");
        foreach (GameObject objFX in objectsFX)
        {
            objFX.GetComponent<AudioSource>().Pause();
        }

        wasPlaying[36] = mic.GetComponent<AudioSource>().isPlaying;

        mic.GetComponent<AudioSource>().Pause();

        GameObject[] objectsdemo = GameObject.FindGameObjectsWithTag("demos");
        foreach (GameObject demo in objectsdemo)
        {
            demo.GetComponent<AudioSource>().Pause();
        }
    }

    public void AllGo()
    {
        timer.GetComponent<PresetScr>().pause = false;
        GetComponent<UISprite>().alpha = 0;

        int os = 0;
        foreach (GameObject objABC in GameObject.FindGameObjectsWithTag("ABC"))
        {
            objABC.GetComponent<Player>().isPlaying = wasPlaying[os];
            if (wasPlaying[os])
            {
                // Players that were playing are restarted through the toStart flag, not by UnPause
                // on their AudioSource.
                objABC.GetComponent<Player>().toStart = true;
            }
            os++;
        }

        if (wasPlaying[36])
        {
            mic.GetComponent<AudioSource>().UnPause();
        }
        Camera.main.GetComponent<AudioListenerRecorder>().recOutput = forrec;
        if (forrec)
        {
            PlayerPrefs.SetInt("RecNow", 1);
        }
        else
        {
            PlayerPrefs.SetInt("RecNow", 0);
        }
    }

    public void OnClick()
    {
        AllGo();
    }
}
