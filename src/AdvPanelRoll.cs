using UnityEngine;

/// <summary>
/// Advert panel: it rolls out when it starts; playBack rolls it back. statePanel tells whether it
/// is out.
/// </summary>
public class AdvPanelRoll : MonoBehaviour
{
    public static bool statePanel;

    void Start()
    {
        GetComponent<TweenPosition>().PlayForward();
        statePanel = true;
    }

    public void playBack()
    {
        GetComponent<TweenPosition>().PlayReverse();
        statePanel = false;
    }
}
