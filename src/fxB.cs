using UnityEngine;

/// <summary>
/// One-shot pad (tag fx): a press plays its clip from the start, and the pad shows OnTexture while
/// the clip plays.
/// </summary>
public class fxB : MonoBehaviour
{
    public Texture OnTexture;
    public Texture OffTexture;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().Play();
        }
    }

    void Update()
    {
        Starter();
    }

    public void Starter()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<UITexture>().mainTexture = OnTexture;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = OffTexture;
        }
    }
}
