using UnityEngine;

/// <summary>
/// Loop pad. A tap toggles the pad's saved state (PlayerPrefs key = the pad's name, 0/1); fi holds
/// the value last seen, so Update hands each change once to the parent Player. A mic pad leaves
/// taps to goMic.
/// </summary>
public class ScrButton : MonoBehaviour
{
    public bool isMicBtn;
    public int fi;
    public Texture OnTexture;
    public Texture OffTexture;

    void Start()
    {
        // Player reads the pad's volume and pitch from PlayerPrefs; with none saved the pad is
        // heard at full volume and normal pitch.
        if (!isMicBtn && !PlayerPrefs.HasKey("Volume_" + name))
        {
            PlayerPrefs.SetFloat("Volume_" + name, 1f);
        }
        if (!isMicBtn && !PlayerPrefs.HasKey("Pitch_" + name))
        {
            PlayerPrefs.SetFloat("Pitch_" + name, 1f);
        }
    }

    void OnClick()
    {
        if (!isMicBtn)
        {
            PlayerPrefs.SetInt(name, (PlayerPrefs.GetInt(name) + 1) % 2);
        }
    }

    void Update()
    {
        if (!isMicBtn && PlayerPrefs.GetInt(name) != fi)
        {
            fi = PlayerPrefs.GetInt(name);
            transform.parent.GetComponent<Player>().change(name);
        }
    }
}
