/*
 * Applies one fixed skin to the mixer interface by copying textures, sprite names and label colors
 * from inspector arrays onto loop buttons, one-shot buttons, main panel buttons, the FX panel, the
 * background, piano elements and knobs. Start marks the skin state, runs Initer on every Player
 * tagged ABC, then calls OnPress(true) directly so the skin is applied at load. For toggle-style
 * widgets the code stores both the on and off textures on the widget and also picks the texture
 * shown now from that widget's current state. After any press or release, Starter runs on every
 * ABC player and every fx-tagged effect button.
 */
using UnityEngine;

public class changeskinbtn : MonoBehaviour
{

	private int randomizer;
    private int previousrnd;
    
    /// <summary>
    /// Set to true in Start; being static, it is shared by all instances and read by class name.
    /// </summary>
    public static bool stateSkin;
    /// <summary>
    /// Indexed by loop-button group (i / 4, values 0–5) plus index 6 for the microphone button, so
    /// it needs at least seven entries; texButtonOn uses the same layout.
    /// </summary>
    public Texture[] texButtonOff;
    public Texture[] texButtonOff2;
    /// <summary>
    /// ChangeLoopButtons1 reads entries 0–23, each needing a ScrButton; entry 9 must also carry a
    /// goMic.
    /// </summary>
    public GameObject[] loopButtons;
    /// <summary>
    /// Twelve entries, each with an fxB; oneshotButtonOn and oneshotButtonOff are indexed by i / 4
    /// and need at least three entries.
    /// </summary>
    public GameObject[] oneshotButtons;
    public Texture[] texButtonOn;
    public Texture[] oneshotButtonOn;
    public Texture[] oneshotButtonOff;
    /// <summary>
    /// Entries 0–19 are read: 0 scroll, 1 skins, and off/on pairs (2,3) FX, (4,5) balance, (6,7)
    /// tempo, (8,9) crossfader, (10,11) volume, (12,13) minus two, (14,15) record, (18,19) trigger.
    /// </summary>
    public Texture[] menuButtons2;
    /// <summary>
    /// Entries 1, 2, 5, 7 and 11–17 are read, each expected to carry the component used for it in
    /// ChangeMainButtons1.
    /// </summary>
    public GameObject[] panelButtons;
    public GameObject[] panelFX;
    /// <summary>
    /// Entry 0 is the panel texture; then off/on pairs (2,3) delay, (4,5) biquad and (6,7) FX, so
    /// at least eight entries are needed.
    /// </summary>
    public Texture[] texFX2;
    public GameObject[] texBG;
    public GameObject[] pianoElemnts;
    public Texture2D[] texPiano2;
    public Texture2D[] texTutor;
    /// <summary>
    /// Color components are in the 0–1 range: no red, about 0.83 green, full blue and alpha.
    /// </summary>
    private Color bluelabel = new Color(0.0f, 0.827f, 1.0f, 1.0f);

    // Use this for initialization
    void Start()
	{
        stateSkin = true;
        GameObject[] objectsABC = GameObject.FindGameObjectsWithTag("ABC");
        foreach (GameObject objABC in objectsABC)
        {
            // Initer runs once on every ABC player here, before OnPress(true) below calls Starter
            // on the same players.
            objABC.GetComponent<Player>().Initer();
        }
        // Applies the skin at start-up by calling the press handler directly, as if the button
        // were pressed.
        OnPress(true);
    }

    /// <summary>
    /// NGUI sends this with true on press and false on release; only a press reskins, but both
    /// paths end in the Starter calls below.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Loop buttons are reskinned before the main buttons.
            ChangeLoopButtons1();
            ChangeOneshotButtons1();
            ChangeMainButtons1();
            ChangeFX1();
            ChangeBG1();
            ChangePiano1();
            ChangeColorKrutilk1();
        }

        GameObject[] objectsABC = GameObject.FindGameObjectsWithTag("ABC");
        foreach (GameObject objABC in objectsABC)
        {
            objABC.GetComponent<Player>().Starter();
        }

        // The 12 one-shot buttons already had Starter called inside ChangeOneshotButtons1; this
        // loop calls it again for every object tagged fx.
        GameObject[] objectsFX = GameObject.FindGameObjectsWithTag("fx");
        foreach (GameObject objFX in objectsFX)
        {
            objFX.GetComponent<fxB>().Starter();
        }
    }

    /// <summary>
    /// Knob skin: hides the slider sprite, shows the old knob texture, clears dalton and switches
    /// the main knob sprite.
    /// </summary>
    void ChangeColorKrutilk1()
    {
        //knob-slider
        GameObject[] objectskrutilkaSlider = GameObject.FindGameObjectsWithTag("KrutilkaSlider");
        foreach (GameObject obj in objectskrutilkaSlider)
        {
            // Among the tagged objects, only the one with this exact name is hidden; others keep
            // their alpha.
            if (obj.name == "Krutilka-Slider")
            {
                obj.GetComponent<UISprite>().alpha = 0;
            }
        }
        //knob_old
        GameObject[] objectskrutilkaOld = GameObject.FindGameObjectsWithTag("KrutilkaOld");
        foreach (GameObject obj in objectskrutilkaOld)
        {
            obj.GetComponent<UITexture>().alpha = 1;
        }
        //knob
        GameObject[] objectskrutilkaMain = GameObject.FindGameObjectsWithTag("KrutilkaMain");
        foreach (GameObject obj in objectskrutilkaMain)
        {
            // dalton and the sprite are set before changeKnobangles, so that call runs with the
            // new values.
            obj.GetComponent<FillAmounter>().dalton = false;
            obj.GetComponent<UISprite>().spriteName = "fx-bg-scroll@2x";
            obj.GetComponent<FillAmounter>().changeKnobangles();
        }
    }

    /// <summary>
    /// Mirror of ChangeColorKrutilk1: shows the slider, hides the old knob texture, sets dalton
    /// true and uses the knobnospin sprite.
    /// </summary>
    void ChangeColorKrutilk2()
    {
        //knob-slider
        GameObject[] objectskrutilkaSlider = GameObject.FindGameObjectsWithTag("KrutilkaSlider");
        foreach (GameObject obj in objectskrutilkaSlider)
        {
            if (obj.name == "Krutilka-Slider")
            {
                obj.GetComponent<UISprite>().alpha = 1;
            }
        }
        //knob_old
        GameObject[] objectskrutilkaOld = GameObject.FindGameObjectsWithTag("KrutilkaOld");
        foreach (GameObject obj in objectskrutilkaOld)
        {
            obj.GetComponent<UITexture>().alpha = 0;
        }
        //knob
        GameObject[] objectskrutilkaMain = GameObject.FindGameObjectsWithTag("KrutilkaMain");
        foreach (GameObject obj in objectskrutilkaMain)
        {
            obj.GetComponent<FillAmounter>().dalton = true;
            obj.GetComponent<UISprite>().spriteName = "knobnospin";
            obj.GetComponent<FillAmounter>().changeKnobangles();
        }
    }

    void ChangePiano1()
    {
        // Elements work in pairs: 0/1 take the same texture, 2/3 the same sprite, 4/5 the label
        // color, so the array needs at least six entries.
        pianoElemnts[0].GetComponent<UITexture>().mainTexture = texPiano2[0];
        pianoElemnts[2].GetComponent<UISprite>().spriteName = "scroll-button-action@2x";
        pianoElemnts[4].GetComponent<UISprite>().color = bluelabel;

        pianoElemnts[1].GetComponent<UITexture>().mainTexture = texPiano2[0];
        pianoElemnts[3].GetComponent<UISprite>().spriteName = "scroll-button-action@2x";
        pianoElemnts[5].GetComponent<UISprite>().color = bluelabel;
    }

    void ChangeBG1()
    {
        // texBG needs three entries, and entry 2 must carry a UILabel.
        texBG[0].GetComponent<UISprite>().spriteName = "main-background@2x";
        texBG[1].GetComponent<UISprite>().spriteName = "toolbar@2x";
        texBG[2].GetComponent<UILabel>().color = bluelabel;
    }

    void ChangeFX1()
    {
        panelFX[0].GetComponent<UITexture>().mainTexture = texFX2[0];
        panelFX[1].GetComponent<UISprite>().spriteName = "fx-circle@2x";

        // The shown texture follows each static switch: on uses the odd index, off the even one,
        // e.g. FXDelay true shows texFX2[3], false shows texFX2[2].
        if(FXSwitcher_Delay.FXDelay)
        {
            panelFX[2].GetComponent<UITexture>().mainTexture = texFX2[3];
        }
        else
        {
            panelFX[2].GetComponent<UITexture>().mainTexture = texFX2[2];
        }
        if(FXSwitcher_Biquad.FXBiquad)
        {
            panelFX[3].GetComponent<UITexture>().mainTexture = texFX2[5];
        }
        else
        {
            panelFX[3].GetComponent<UITexture>().mainTexture = texFX2[4];
        }
        if(FXSwitcher_FX.FXFX)
        {
            panelFX[4].GetComponent<UITexture>().mainTexture = texFX2[7];
        }
        else
        {
            panelFX[4].GetComponent<UITexture>().mainTexture = texFX2[6];
        }
        // Each of the three switchers receives all six on/off textures, not only its own pair.
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_on_delay = texFX2[3];
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_off_delay = texFX2[2];
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_on_filter = texFX2[5];
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_off_filter = texFX2[4];
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_on_flanger = texFX2[7];
        panelFX[2].GetComponent<FXSwitcher_Delay>().tex_off_flanger = texFX2[6];

        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_on_delay = texFX2[3];
        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_off_delay = texFX2[2];
        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_on_filter = texFX2[5];
        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_off_filter = texFX2[4];
        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_on_flanger = texFX2[7];
        panelFX[3].GetComponent<FXSwitcher_Biquad>().tex_off_flanger = texFX2[6];

        panelFX[4].GetComponent<FXSwitcher_FX>().tex_on_delay = texFX2[3];
        panelFX[4].GetComponent<FXSwitcher_FX>().tex_off_delay = texFX2[2];
        panelFX[4].GetComponent<FXSwitcher_FX>().tex_on_filter = texFX2[5];
        panelFX[4].GetComponent<FXSwitcher_FX>().tex_off_filter = texFX2[4];
        panelFX[4].GetComponent<FXSwitcher_FX>().tex_on_flanger = texFX2[7];
        panelFX[4].GetComponent<FXSwitcher_FX>().tex_off_flanger = texFX2[6];
    }

    void ChangeLoopButtons1()
    {
        // Integer division groups buttons in fours: i = 0–3 use texture 0, i = 9 uses 2, i = 20–23
        // use 5.
        for (int i = 0; i < 24; i++)
        {
            loopButtons[i].GetComponent<ScrButton>().OnTexture = texButtonOn[i / 4];
            loopButtons[i].GetComponent<ScrButton>().OffTexture = texButtonOff[i / 4];
        }
        // MIC ----------------
        loopButtons[9].GetComponent<goMic>().OnTexture = texButtonOn[6];
        loopButtons[9].GetComponent<goMic>().OffTexture = texButtonOff[6];
        // The goMic on loopButtons[9] gets pair 6 while its ScrButton keeps group pair 2 from the
        // loop; inittexture then shows on or off from the stored mic value.
        loopButtons[9].GetComponent<goMic>().inittexture();
    }

    void ChangeOneshotButtons1()
    {
        // Buttons 0–3 use index 0, 4–7 index 1, 8–11 index 2; Starter is called on each button
        // right after its textures are replaced.
        for (int i = 0; i < 12; i++)
        {
            oneshotButtons[i].GetComponent<fxB>().OnTexture = oneshotButtonOn[i / 4];
            oneshotButtons[i].GetComponent<fxB>().OffTexture = oneshotButtonOff[i / 4];
            oneshotButtons[i].GetComponent<fxB>().Starter();
        }
    }

    /// <summary>
    /// Same assignments and Starter calls as ChangeOneshotButtons1.
    /// </summary>
    void ChangeOneshotButtons2()
    {
        for (int i = 0; i < 12; i++)
        {
            oneshotButtons[i].GetComponent<fxB>().OnTexture = oneshotButtonOn[i / 4];
            oneshotButtons[i].GetComponent<fxB>().OffTexture = oneshotButtonOff[i / 4];
            oneshotButtons[i].GetComponent<fxB>().Starter();
        }
    }

    void ChangeMainButtons1()
    {
        //theme off
        GetComponent<UISprite>().spriteName = "Theme off@2x";

        //scroll
        panelButtons[1].GetComponent<UITexture>().mainTexture = menuButtons2[0];
        // The scroll button's label is its first child.
        panelButtons[1].transform.GetChild(0).GetComponent<UILabel>().color = bluelabel;

        //tutorialer
        if (panelButtons[2].GetComponent<UITexture>().mainTexture == panelButtons[2].transform.GetChild(0).GetComponent<tutorialDJ>().textureLock)
        {
            // The comparison uses the old textureLock, before it is replaced below. If the lock
            // texture is showing, the new skin's lock texture is shown; otherwise its on texture
            // is shown. This keeps the tutorial's locked state across the skin change.
            panelButtons[2].GetComponent<UITexture>().mainTexture = texTutor[2];
        }
        else
        {
            panelButtons[2].GetComponent<UITexture>().mainTexture = texTutor[3];
        }
        // Replaced only after the comparison above, which needs the old value;
        // tutorialDJ.RestartTutor compares the shown texture against this same field.
        panelButtons[2].transform.GetChild(0).GetComponent<tutorialDJ>().textureLock = texTutor[2];
        panelButtons[2].transform.GetChild(0).GetComponent<tutorialDJ>().textureOn = texTutor[3];
        
        //trigget
        panelButtons[5].GetComponent<TriggerScript>().Tex_on = menuButtons2[18];
        panelButtons[5].GetComponent<TriggerScript>().Tex_off = menuButtons2[19];
        // OnSkinChange is called only after both textures are set.
        panelButtons[5].GetComponent<TriggerScript>().OnSkinChange();

        //record button
        panelButtons[7].GetComponent<SEFX_SCR>().Tex_on = menuButtons2[14];
        panelButtons[7].GetComponent<SEFX_SCR>().Tex_off = menuButtons2[15];
        panelButtons[7].GetComponent<SEFX_SCR>().OnSkinChange();

        //FX button
        if (FXButton.stateFX)
        {
            // Static FXButton.stateFX picks on (3) or off (2) for the texture shown now.
            panelButtons[11].GetComponent<UITexture>().mainTexture = menuButtons2[3];
        }
        else
        {
            panelButtons[11].GetComponent<UITexture>().mainTexture = menuButtons2[2];
        }
        // The *_off fields reuse off textures of the panel buttons below: 8 crossfader, 12 minus
        // two, 10 volume, 6 tempo, 4 balance.
        panelButtons[11].GetComponent<FXButton>().button_on = menuButtons2[3];
        panelButtons[11].GetComponent<FXButton>().button_off = menuButtons2[2];
        panelButtons[11].GetComponent<FXButton>().piano_off = menuButtons2[8];
        panelButtons[11].GetComponent<FXButton>().fx_off = menuButtons2[12];
        panelButtons[11].GetComponent<FXButton>().volume_off = menuButtons2[10];
        panelButtons[11].GetComponent<FXButton>().pitch_off = menuButtons2[6];
        panelButtons[11].GetComponent<FXButton>().pan_off = menuButtons2[4];

        //Minus Two Button
        if (panelButtons[12].GetComponent<PanelSwitcher>().isActive)
        {
            // Each PanelSwitcher block follows one pattern: isActive picks the odd (on) or even
            // (off) index for the shown texture, then that pair is stored in Tex_on and Tex_off.
            panelButtons[12].GetComponent<UITexture>().mainTexture = menuButtons2[13];
        }
        else
        {
            panelButtons[12].GetComponent<UITexture>().mainTexture = menuButtons2[12];
        }
        panelButtons[12].GetComponent<PanelSwitcher>().Tex_on = menuButtons2[13];
        panelButtons[12].GetComponent<PanelSwitcher>().Tex_off = menuButtons2[12];
        //Volume Metr Button
        if (panelButtons[13].GetComponent<PanelSwitcher>().isActive)
        {
            panelButtons[13].GetComponent<UITexture>().mainTexture = menuButtons2[11];
        }
        else
        {
            panelButtons[13].GetComponent<UITexture>().mainTexture = menuButtons2[10];
        }
        panelButtons[13].GetComponent<PanelSwitcher>().Tex_on = menuButtons2[11];
        panelButtons[13].GetComponent<PanelSwitcher>().Tex_off = menuButtons2[10];
        //Tempo Button
        if (panelButtons[14].GetComponent<PanelSwitcher>().isActive)
        {
            panelButtons[14].GetComponent<UITexture>().mainTexture = menuButtons2[7];
        }
        else
        {
            panelButtons[14].GetComponent<UITexture>().mainTexture = menuButtons2[6];
        }
        panelButtons[14].GetComponent<PanelSwitcher>().Tex_on = menuButtons2[7];
        panelButtons[14].GetComponent<PanelSwitcher>().Tex_off = menuButtons2[6];
        //Balance Button
        if (panelButtons[15].GetComponent<PanelSwitcher>().isActive)
        {
            panelButtons[15].GetComponent<UITexture>().mainTexture = menuButtons2[5];
        }
        else
        {
            panelButtons[15].GetComponent<UITexture>().mainTexture = menuButtons2[4];
        }
        panelButtons[15].GetComponent<PanelSwitcher>().Tex_on = menuButtons2[5];
        panelButtons[15].GetComponent<PanelSwitcher>().Tex_off = menuButtons2[4];
        //Crossfader
        if (panelButtons[16].GetComponent<PanelSwitcher>().isActive)
        {
            panelButtons[16].GetComponent<UITexture>().mainTexture = menuButtons2[9];
        }
        else
        {
            panelButtons[16].GetComponent<UITexture>().mainTexture = menuButtons2[8];
        }
        panelButtons[16].GetComponent<PanelSwitcher>().Tex_on = menuButtons2[9];
        panelButtons[16].GetComponent<PanelSwitcher>().Tex_off = menuButtons2[8];
        //skins button
        panelButtons[17].GetComponent<UITexture>().mainTexture = menuButtons2[1];
    }
}
