/*
 * Runs the app's tutorial overlays. The main tutorial is a sequence of steps advanced by pressing
 * this overlay: loops, skins, record track and record loop, then closed. The phase is kept in
 * phaseMainTutor, and completion is stored in PlayerPrefs "mainTutor". The tools, trigger and FX
 * tutorials are public one-shot calls, each guarded by its own PlayerPrefs flag. RestartTutor
 * toggles the main tutorial on or off, using the TutLock texture as the on/off state.
 */
using UnityEngine;

public class tutorialDJ : MonoBehaviour
{
    /// <summary>
    /// Values 0–2 are main tutorial steps; 3 or more means finished.
    /// </summary>
    public int phaseMainTutor = 0;
    public Texture2D textureLock;
    public Texture2D textureOn;

    public GameObject Loops;
    public GameObject FX;
    public GameObject Trigger;
    public GameObject UpTools;
    public GameObject DownTools;
    public GameObject Skins;
    public GameObject RecTrack;
    public GameObject RecLoop;
    public GameObject TutLock;

    // Use this for initialization
    void Start()
    {
        // The main tutorial starts at the loops step unless it was completed before.
        if (PlayerPrefs.GetInt("mainTutor") != 1)
        {
            initTutor();
            loopsTutor();
        }
        else
        {
            TutLock.GetComponent<UITexture>().mainTexture = textureLock;
            hideTutor();

            phaseMainTutor = 3;
        }
    }

    void OnPress(bool pressed)
    {
        if(pressed)
        {
            // Each check uses the value before the increment below, so one press does one step. 0
            // shows skins, 1 shows record track, and 2 shows record loop and saves completion;
            // from 3 on, each press hides.
            if(phaseMainTutor == 0)
            {
                skinsTutor();
            }
            if (phaseMainTutor == 1)
            {
                recTrackTutor();
            }
            if (phaseMainTutor == 2)
            {
                recLoopTutor();
            }
            if(phaseMainTutor > 2)
            {
                //закрыть т.к. закончили
                TutLock.GetComponent<UITexture>().mainTexture = textureLock;
                hideTutor();
            }
            phaseMainTutor++;
        }
    }

    public void toolsTutor()
    {
        // Each side tutorial shows at most once; its flag is saved on first display.
        if(PlayerPrefs.GetInt("toolsTutor") != 1)
        {
            initTutor();

            UpTools.SetActive(true);
            DownTools.SetActive(true);

            PlayerPrefs.SetInt("toolsTutor", 1);
        }
    }

    public void triggerTutor()
    {
        if (PlayerPrefs.GetInt("triggerTutor") != 1)
        {
            initTutor();

            Trigger.SetActive(true);

            PlayerPrefs.SetInt("triggerTutor", 1);
        }
    }

    public void fxTutor()
    {
        if (PlayerPrefs.GetInt("fxTuror") != 1)
        {
            initTutor();

            FX.SetActive(true);

            PlayerPrefs.SetInt("fxTuror", 1);
        }
    }

    void recLoopTutor()
    {
        RecTrack.SetActive(false);
        RecLoop.SetActive(true);
        // Completion is saved at the last step, so Start skips the main tutorial on later loads.
        PlayerPrefs.SetInt("mainTutor", 1);
    }

    void recTrackTutor()
    {
        Skins.SetActive(false);
        RecTrack.SetActive(true);
    }

    void skinsTutor()
    {
        Loops.SetActive(false);
        Skins.SetActive(true);
    }

    void loopsTutor()
    {
        Loops.SetActive(true);
    }

    void initTutor()
    {
        GetComponent<UISprite>().alpha = 1;
    }

    public void RestartTutor()
    {
        //switch all tools off
        GameObject[] gotls = GameObject.FindGameObjectsWithTag("ToolsBtns");
        foreach (GameObject onetl in gotls)
        {
            if (onetl.GetComponent<PanelSwitcher>().isActive)
            {
                // clicked toggles each active tool off.
                onetl.GetComponent<PanelSwitcher>().clicked();
            }
        }

        //switch FX off
        if (FXButton.stateFX)
        {
            GameObject.Find("FXbtnsprt").GetComponent<FXButton>().ChangeStateToFalse();
        }

        //switch main tutor
        if(TutLock.GetComponent<UITexture>().mainTexture == textureLock)
        {
            // The lock texture means the tutorial is off, so this branch restarts it from step 0.
            // Loops and alpha are set after hideTutor, which would otherwise undo them.
            phaseMainTutor = 0;
            TutLock.GetComponent<UITexture>().mainTexture = textureOn;
            hideTutor();
            Loops.SetActive(true);
            PlayerPrefs.SetInt("mainTutor", 0);
            GetComponent<UISprite>().alpha = 1;
        }
        else
        {
            // The tutorial was on, so it is closed and marked complete, the same as finishing it.
            PlayerPrefs.SetInt("mainTutor", 1);
            TutLock.GetComponent<UITexture>().mainTexture = textureLock;
            hideTutor();
            phaseMainTutor = 3;
        }
    }

    void hideTutor()
    {
        Loops.SetActive(false);
        FX.SetActive(false);
        Trigger.SetActive(false);
        UpTools.SetActive(false);
        DownTools.SetActive(false);
        Skins.SetActive(false);
        RecTrack.SetActive(false);
        RecLoop.SetActive(false);

        GetComponent<UISprite>().alpha = 0;
    }
}
