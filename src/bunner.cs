using UnityEngine;

public class bunner : MonoBehaviour
{

    // Нужен для переопределения рекламы
    private const float factor = 100f / 640f;
    public bool hasBanner;

    /// <summary>
    /// Without a banner, the area stays laid out but fully transparent.
    /// </summary>
    private void Awake()
    {
        if (hasBanner)
            EnableBanner();
        else
            GetComponent<UIWidget>().alpha = 0;
    }

    /// <summary>
    /// Requires an object named "UI Root". In landscape, the width equals manualHeight. In
    /// portrait, it scales by aspect; for example, 1280 on a 720×1280 screen gives 720. That 720
    /// sets the top anchor to 720×100/640 = 112, and the sides to ±640.
    /// </summary>
    public void EnableBanner()
    {
        // Получаем размер окна, в котором у нас показывается реклама
        float heightUIRoot = GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight;
        float widthUIRoot;

        // Подсчитываем ширину этого окна с учётом различных разрешений
        if (Screen.width > Screen.height)
            widthUIRoot = heightUIRoot;
        else
            widthUIRoot = heightUIRoot * Screen.width
                                       / Screen.height;

        // Выставляем рекламу на определённую позицию
        GetComponent<UIWidget>().topAnchor.absolute = (int)(widthUIRoot * factor);
        GetComponent<UIWidget>().leftAnchor.absolute = (int)(-heightUIRoot / 2);
        GetComponent<UIWidget>().rightAnchor.absolute = (int)(heightUIRoot / 2);
    }

}
