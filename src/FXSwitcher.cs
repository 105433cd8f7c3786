using UnityEngine;

/// <summary>
/// What the three effect switches share: one effect at most is on. A tap turns this switch's
/// effect on (or off again) through Mixer.OnOff (1 biquad filter, 2 flanger, 3 delay, 0 none) and
/// redraws all three switches.
/// </summary>
public abstract class FXSwitcher : MonoBehaviour
{
    public Texture tex_on_delay, tex_off_delay;
    public Texture tex_on_filter, tex_off_filter;
    public Texture tex_on_flanger, tex_off_flanger;

    protected abstract int effect { get; }
    protected abstract bool isOn { get; }

    void OnClick()
    {
        if (isOn)
        {
            Switch(0);
        }
        else
        {
            Switch(effect);
        }
    }

    public void SetFXFalse()
    {
        Switch(0);
    }

    void Switch(int fx)
    {
        FXSwitcher_Biquad.FXBiquad = fx == 1;
        FXSwitcher_FX.FXFX = fx == 2;
        FXSwitcher_Delay.FXDelay = fx == 3;
        Draw(typeof(FXSwitcher_Biquad), FXSwitcher_Biquad.FXBiquad ? tex_on_filter : tex_off_filter);
        Draw(typeof(FXSwitcher_FX), FXSwitcher_FX.FXFX ? tex_on_flanger : tex_off_flanger);
        Draw(typeof(FXSwitcher_Delay), FXSwitcher_Delay.FXDelay ? tex_on_delay : tex_off_delay);
        Camera.main.GetComponent<Mixer>().OnOff(fx);
    }

    void Draw(System.Type switcher, Texture tex)
    {
        ((Component)FindObjectOfType(switcher)).GetComponent<UITexture>().mainTexture = tex;
    }
}
