/*
 * Toggles the main camera's Mixer effect through HiOn while this button is held, and swaps between
 * its on and off textures. OnSkinChange redraws the texture for the current state after Tex_on or
 * Tex_off has been replaced.
 */
using UnityEngine;

public class SEFX_SCR : MonoBehaviour
{
    public bool isOn;

    public Texture Tex_on, Tex_off;

    // Use this for initialization
    void Start()
    {
        Tex_off = GetComponent<UITexture>().mainTexture;
    }

    public void OnSkinChange()
    {
        if (isOn)
        {
            GetComponent<UITexture>().mainTexture = Tex_on;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = Tex_off;
        }
    }

    void OnPress(bool pressed)
    {
        // isOn follows the press directly, so releasing the button turns the effect off.
        isOn = pressed;
        if (isOn)
        {
            Camera.main.GetComponent<Mixer>().HiOn(true);
            GetComponent<UITexture>().mainTexture = Tex_on;
        }
        else
        {
            Camera.main.GetComponent<Mixer>().HiOn(false);
            GetComponent<UITexture>().mainTexture = Tex_off;
        }
    }
}
