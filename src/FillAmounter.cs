using UnityEngine;

/// <summary>
/// Knob (tag KrutilkaMain). With dalton set the knob sprite is drawn whole; otherwise the sprite
/// is filled as far as the knob's amount (0..1).
/// </summary>
public class FillAmounter : MonoBehaviour
{
    public bool dalton;
    public float amount = 0.5f;

    public void changeKnobangles()
    {
        if (dalton)
        {
            GetComponent<UISprite>().fillAmount = 1f;
        }
        else
        {
            GetComponent<UISprite>().fillAmount = amount;
        }
    }
}
