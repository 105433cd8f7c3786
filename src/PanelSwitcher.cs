using UnityEngine;

/// <summary>
/// Tool button (tag ToolsBtns): a tap opens or closes its panel, and the button shows Tex_on while
/// the panel is open.
/// </summary>
public class PanelSwitcher : MonoBehaviour
{
    public bool isActive;
    public Texture Tex_on;
    public Texture Tex_off;
    public GameObject panel;

    void OnClick()
    {
        clicked();
    }

    public void clicked()
    {
        isActive = !isActive;
        if (isActive)
        {
            GetComponent<UITexture>().mainTexture = Tex_on;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = Tex_off;
        }
        panel.SetActive(isActive);
    }
}
