/// <summary>
/// The flanger switch; the flag tells whether its effect is on.
/// </summary>
public class FXSwitcher_FX : FXSwitcher
{
    public static bool FXFX;

    protected override int effect { get { return 2; } }
    protected override bool isOn { get { return FXFX; } }
}
