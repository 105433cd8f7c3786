/*
 * Cycles the keyboard between three piano sound sets on each press and shows the set number on a
 * label. The current number is static, so every instance shares it and it persists across scene
 * loads. Each switch hands the first clip array of the chosen set to A12KeysScr.
 */
using UnityEngine;

public class changepiano : MonoBehaviour
{

    public GameObject LabelOfNumber;
    public GameObject A12Keys_prefab;
    public GameObject MainPresetLabel;
    /// <summary>
    /// Change only acts on the values 1, 2 and 3; any other value leaves it doing nothing.
    /// </summary>
    public static int currentNumber = 1;
    public static int currentStyle = 0;

    public AudioClip[] Clip_piano1_0 = new AudioClip[12];
    public AudioClip[] Clip_piano1_1 = new AudioClip[12];
    public AudioClip[] Clip_piano1_2 = new AudioClip[12];
    public AudioClip[] Clip_piano1_3 = new AudioClip[12];
    public AudioClip[] Clip_piano1_4 = new AudioClip[12];
    public AudioClip[] Clip_piano1_5 = new AudioClip[12];
    public AudioClip[] Clip_piano1_6 = new AudioClip[12];
    public AudioClip[] Clip_piano1_7 = new AudioClip[12];
    public AudioClip[] Clip_piano2_0 = new AudioClip[12];
    public AudioClip[] Clip_piano2_1 = new AudioClip[12];
    public AudioClip[] Clip_piano2_2 = new AudioClip[12];
    public AudioClip[] Clip_piano2_3 = new AudioClip[12];
    public AudioClip[] Clip_piano2_4 = new AudioClip[12];
    public AudioClip[] Clip_piano2_5 = new AudioClip[12];
    public AudioClip[] Clip_piano2_6 = new AudioClip[12];
    public AudioClip[] Clip_piano2_7 = new AudioClip[12];
    public AudioClip[] Clip_piano3_0 = new AudioClip[12];
    public AudioClip[] Clip_piano3_1 = new AudioClip[12];
    public AudioClip[] Clip_piano3_2 = new AudioClip[12];
    public AudioClip[] Clip_piano3_3 = new AudioClip[12];
    public AudioClip[] Clip_piano3_4 = new AudioClip[12];
    public AudioClip[] Clip_piano3_5 = new AudioClip[12];
    public AudioClip[] Clip_piano3_6 = new AudioClip[12];
    public AudioClip[] Clip_piano3_7 = new AudioClip[12];

    void OnPress(bool pressed)
    {
        // Switches on press-down only, so a single tap advances the set once.
        if (pressed)
            Change();
    }

    public void Change()
    {
        // Advances 1 → 2 → 3 → 1. Each step sets the number and label before swapping the sounds.
        switch (currentNumber)
        {
            case 1:
                ChangeToSecond();
                break;
            case 2:
                ChangeToThird();
                break;
            case 3:
                ChangeToFirst();
                break;
        }
    }

    void ChangeToSecond()
    {
        currentNumber = 2;
        LabelOfNumber.GetComponent<UILabel>().text = "2";
        A12Keys_prefab.GetComponent<A12KeysScr>().Update_key_sounds(Clip_piano2_0);
    }

    void ChangeToThird()
    {
        currentNumber = 3;
        LabelOfNumber.GetComponent<UILabel>().text = "3";
        A12Keys_prefab.GetComponent<A12KeysScr>().Update_key_sounds(Clip_piano3_0);
    }


    void ChangeToFirst()
    {
        currentNumber = 1;
        LabelOfNumber.GetComponent<UILabel>().text = "1";
        A12Keys_prefab.GetComponent<A12KeysScr>().Update_key_sounds(Clip_piano1_0);
    }
}
