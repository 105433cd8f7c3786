/// <summary>
/// Helpers for buttons made by UserInterfaceTemplate.
/// </summary>
public static class Tools
{
    /// <summary>
    /// The button keeps its default colour when hovered or pressed.
    /// </summary>
    public static void ResetColorParametrs(UIButton button)
    {
        button.hover = button.defaultColor;
        button.pressed = button.defaultColor;
    }

    public static void AMAnaliticsListenOnClickEvent(UIButton button, string name)
    {
        FennoLia.EventManager.ButtonClick(name);
    }
}
