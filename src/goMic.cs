/*
 * Drives the microphone loop button through two PlayerPrefs integers. "mic" is a 0/1 playback
 * toggle, and "Rec" is a 0/1 recording request. Update compares each value with a cached copy (fi,
 * fiRec), so every change is acted on once. A change in "Rec" starts or finishes recording on the
 * camera's LAFM_MainScr. A change in "mic" plays or stops the AudioSource, or requests recording
 * when there is no clip. Holding the button for over a second requests recording, and the click
 * that follows that long press is consumed.
 */
using UnityEngine;

public class goMic : MonoBehaviour
{
    /// <summary>
    /// Last mic value applied by OnPressDown1 or SetOffPrefs; Update compares the stored "mic"
    /// value with it to notice a toggle.
    /// </summary>
    public int fi;
    /// <summary>
    /// Last "Rec" value acted on. Example: Rec becomes 1 while fiRec is 0, so goMicRec runs and
    /// sets fiRec to 1, and on the next frame the values match again.
    /// </summary>
    public int fiRec;
    string s = "mic";
    public Texture OnTexture;
    public Texture OffTexture;

    private float micTimer;
    public bool isPressed_mic;
    /// <summary>
    /// False after a long press, so the next OnClick is swallowed.
    /// </summary>
    public bool yea = true;

    void Awake()
    {
        // The playback toggle starts off on every load, whatever value was stored before.
        PlayerPrefs.SetInt(s, 0);
        fi = PlayerPrefs.GetInt(s);
        fiRec = 0;
        micTimer = 0;
        // The progress bar child starts hidden.
        transform.FindChild("LAFM_progress_bar").GetComponent<UISprite>().alpha = 0;
    }

    public void inittexture()
    {
        if (PlayerPrefs.GetInt(s) == 1)
        {
            GetComponent<UITexture>().mainTexture = OnTexture;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = OffTexture;
        }
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Rec") == 1 && PlayerPrefs.GetInt("Rec") != fiRec)
        {
            goMicRec();
        }
        if (PlayerPrefs.GetInt("Rec") == 0 && PlayerPrefs.GetInt("Rec") != fiRec)
        {
            stopMicRec();
        }

        // With no clip, a changed toggle is reset to 0, which matches fi again, and a recording is
        // requested instead of playback.
        if (GetComponent<AudioSource>().clip == null)
        {
            if (PlayerPrefs.GetInt(s) != fi)
            {
                PlayerPrefs.SetInt(s, 0);
                PlayerPrefs.SetInt("Rec", 1);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(s) != fi)
            {
                OnPressDown1();
            }
        }

        if (isPressed_mic)
        {
            // While the button is held past one second, Rec is set to 1 every frame; the fiRec
            // check lets goMicRec run only once.
            if ((Time.time - micTimer) > 1.0f)
            {
                //go to go scr
                PlayerPrefs.SetInt("Rec", 1);
            }
        }
    }

    public void goMicRec()
    {
        fiRec = 1;
        // Resets the toggle, stops playback and hides the first child before recording starts;
        // isPressed_mic is cleared below so the long-press check stops.
        SetOffPrefs();
        GetComponent<AudioSource>().Stop();
        GetComponent<UITexture>().mainTexture = OffTexture;
        isPressed_mic = false;
        Camera.main.GetComponent<LAFM_MainScr>().Init(gameObject);
    }

    void stopMicRec()
    {
        fiRec = 0;
        Camera.main.GetComponent<LAFM_MainScr>().FinishRec();
    }

    void OnClick()
    {
        // A click with no clip toggles recording: it requests a start if the recorder is idle and
        // a stop otherwise.
        if (GetComponent<AudioSource>().clip == null && yea)
        {
            if (!Camera.main.GetComponent<LAFM_MainScr>().isRecording_sv)
            {
                PlayerPrefs.SetInt("Rec", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Rec", 0);
            }
        }
        else
        {
            if (yea)
            {
                if (!Camera.main.GetComponent<LAFM_MainScr>().isRecording_sv)
                {
                    // Flips the stored toggle, e.g. 1 becomes (1 + 1) % 2 = 0; Update then sees it
                    // differ from fi and calls OnPressDown1.
                    PlayerPrefs.SetInt(s, (PlayerPrefs.GetInt(s) + 1) % 2);
                }
                else
                {
                    PlayerPrefs.SetInt("Rec", 0);
                }
            }
            else
            {
                // After a long press that started recording, the release click is consumed: it
                // neither stops the recording nor toggles playback.
                yea = true;
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            isPressed_mic = true;           
            micTimer = Time.time;
        }
        else
        {
            // A release after more than one second marks the press as long.
            if ((Time.time - micTimer) > 1.0f)
                yea = false;
            else
                yea = true;
            isPressed_mic = false;           
        }
    }

    public void SetOffPrefs()
    {
        PlayerPrefs.SetInt(s, 0);
        // fi is synced to the new value so Update sees no pending toggle.
        fi = PlayerPrefs.GetInt(s);

        GetComponent<UITexture>().mainTexture = OffTexture;
        GetComponent<AudioSource>().Stop();
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OnPressDown1()
    {
        // fi is synced first so Update stops calling this method for the same value.
        fi = PlayerPrefs.GetInt(s);

        if (PlayerPrefs.GetInt(s) == 1)
        {
            GetComponent<UITexture>().mainTexture = OnTexture;
            GetComponent<AudioSource>().Play();
            // The first child is shown only while the clip plays.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GetComponent<UITexture>().mainTexture = OffTexture;
            GetComponent<AudioSource>().Stop();

            transform.GetChild(0).gameObject.SetActive(false);
        }        
    }
}
