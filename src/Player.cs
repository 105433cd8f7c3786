/*
 * Manages a row of sound buttons and one AudioSource, keeping each button's on/off state as a
 * PlayerPrefs int stored under its name. Initer records the buttons and clears every flag;
 * change(c) switches every other button off and turns c on or off according to its flag. Starting
 * playback takes two steps: AudioStarter applies saved pitch, pan and volume and sets toStart,
 * then the next Update seeks and plays. Starter only redraws textures, and stopp clears every
 * button and pauses.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	/// <summary>
	/// Filled in init by child position, with mic buttons counted, so a mic button's slot keeps its
	/// previous value.
	/// </summary>
	public GameObject[] G = new GameObject[4];
	public AudioClip[] ac = new AudioClip[4];
	public GameObject preset;
	public GameObject csound;
    public int num;
    public bool withmic;

    public bool toStart;
	public bool isPlaying;

	public void Initer(){
		init();
		// csound starts as the first child's button, if that child is not a mic button.
		csound = G[0];
		num = 0;
		toStart = false;
		isPlaying = false;
	}

	public void ggg(){
		PlayerPrefs.SetInt("preset",5);
	}

	void init()
	{
        int i=0;
		foreach (Transform t in transform) {
            if (!t.GetComponent<ScrButton>().isMicBtn)
            {
                G[i] = t.gameObject;
                PlayerPrefs.SetInt(t.name, 0);
                t.GetComponent<ScrButton>().fi = 0;
            }
            i += 1;
		}

	}
	public void Starter(){

		foreach (Transform t in transform) {
            if (!t.GetComponent<ScrButton>().isMicBtn)
            {
                if (csound == t.gameObject && isPlaying)
                {
                    t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OnTexture;
                }
                else
                {
                    t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OffTexture;
                }
            }
		}
	}

	public void AudioStarter(){

		toStart = true;
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a sound with no saved volume plays
		// silently.
		GetComponent<AudioSource> ().pitch = PlayerPrefs.GetFloat("Pitch_"+csound.name);
		GetComponent<AudioSource> ().panStereo = PlayerPrefs.GetFloat("Pan_"+csound.name);
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat("Volume_"+csound.name);
	}

	public void change(string c){ // c - name of new sound


		foreach (Transform t in transform) {
            if (!t.GetComponent<ScrButton>().isMicBtn)
            {
                if (c != t.name)
                {
                    PlayerPrefs.SetInt(t.name, 0);
                    t.GetComponent<ScrButton>().fi = 0;
                    t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OffTexture;
                    // The first child of each button is its playing indicator, hidden here and
                    // shown in Update.
                    t.transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    csound = t.gameObject;
                    // Flag value 1 means on; any other value, including a missing key, takes the
                    // off branch.
                    if (PlayerPrefs.GetInt(c) == 1)
                    { //Off/On
                        t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OnTexture;
                        // The clip comes from the second character of the button name read as a
                        // one-based index: a '3' selects ac[2].
                        GetComponent<AudioSource>().clip = ac[short.Parse(t.name.Substring(1, 1)) - 1];
                        isPlaying = true;
                        AudioStarter();
                    }
                    else
                    {
                        t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OffTexture;
                        toStart = false;
                        GetComponent<AudioSource>().Pause();
                        t.transform.GetChild(0).gameObject.SetActive(false);
                        isPlaying = false;
                    }
                }
            }
		}
	}

	// Update is called once per frame
	void Update () {	

		// Playback is deferred to Update so it starts from the preset's current tau.
		if (toStart) {

				// tau is clamped into the clip's range: a tau of 12.5 on a 10-second clip seeks to
				// 10.
				GetComponent<AudioSource> ().time = Mathf.Clamp (preset.GetComponent<PresetScr> ().tau, 0f, GetComponent<AudioSource> ().clip.length);
				GetComponent<AudioSource> ().Play ();
				csound.transform.GetChild(0).gameObject.SetActive(true);
			toStart = false;
		}

	}

    /// <summary>
    /// Resets every non-mic button's flag, texture and indicator, and pauses the audio without
    /// resetting its time.
    /// </summary>
    public void stopp()
    {
		foreach (Transform t in transform)
        {
            if (!t.GetComponent<ScrButton>().isMicBtn)
            {
                PlayerPrefs.SetInt(t.name, 0);
                t.GetComponent<ScrButton>().fi = 0;
                t.GetComponent<UITexture>().mainTexture = t.GetComponent<ScrButton>().OffTexture;
                t.transform.GetChild(0).transform.gameObject.SetActive(false);
            }
            isPlaying = false;
            GetComponent<AudioSource>().Pause();
        }
    }
}
