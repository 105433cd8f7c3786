/// <summary>
/// The delay switch; the flag tells whether its effect is on.
/// </summary>
public class FXSwitcher_Delay : FXSwitcher
{
    public static bool FXDelay;

    protected override int effect { get { return 3; } }
    protected override bool isOn { get { return FXDelay; } }
}
