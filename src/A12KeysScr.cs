using UnityEngine;

/// <summary>
/// Piano root, two levels above its keys (12Keys > keys > key). It plays a key's clip as a one-shot,
/// and hands key i clip i of a set. At start the keys get Clips, the first set, and Tex_on, their
/// pressed texture.
/// </summary>
public class A12KeysScr : MonoBehaviour
{
    public AudioClip[] Clips = new AudioClip[12];
    public Texture Tex_on;

    void Start()
    {
        Update_key_sounds(Clips);
        foreach (Transform key in transform.GetChild(0))
        {
            key.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_on);
        }
    }

    public void Play_sound(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void Update_key_sounds(AudioClip[] clips)
    {
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).GetComponent<A12KeysKeyScr>().SetClip(clips[i]);
        }
    }
}
