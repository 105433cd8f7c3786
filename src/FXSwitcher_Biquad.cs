/// <summary>
/// The biquad filter switch; the flag tells whether its effect is on.
/// </summary>
public class FXSwitcher_Biquad : FXSwitcher
{
    public static bool FXBiquad;

    protected override int effect { get { return 1; } }
    protected override bool isOn { get { return FXBiquad; } }
}
