/*
 * Lights this key while any child collider reports a press, and plays its clip once when the press
 * begins. FixedUpdate ORs every child's isPressed flag each step and acts only when the result
 * differs from the previous step, so holding a key never retriggers the sound. Tex_off defaults to
 * the texture shown at Start.
 */
using UnityEngine;

public class A12KeysKeyScr : MonoBehaviour
{
    Texture Tex_on, Tex_off;

    bool isActive;
    bool isActive_old;

    bool isNewTextures;

    AudioClip clip;

    // Use this for initialization
    void Start()
    {
        Tex_off = GetComponent<UITexture>().mainTexture;
    }

    public void SetTexOn(Texture Tex)
    {
        Tex_on = Tex;
    }

    public void SetClip(AudioClip new_clip)
    {
        clip = new_clip;
    }

    public void SetTextures(Texture Tex_new_On, Texture Tex_new_Off)
    {
        Tex_on = Tex_new_On;
        Tex_off = Tex_new_Off;
        // Applied in the next FixedUpdate rather than here.
        isNewTextures = true;
    }

    void FixedUpdate()
    {
        if (isNewTextures)
        {
            isNewTextures = false;

            // isActive still holds the previous step's result here, because it is recomputed just
            // below.
            if (isActive)
            {
                GetComponent<UITexture>().mainTexture = Tex_on;
            }
            else
            {
                GetComponent<UITexture>().mainTexture = Tex_off;
            }
        }

        isActive = false;

        // Every child is read as an A12KeysColliderScr; one pressed child is enough to make the
        // key active.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<A12KeysColliderScr>().isPressed == true)
            {
                isActive = true;
            }
        }

        if (isActive != isActive_old)
        {
            isActive_old = isActive;
            if (isActive)
            {
                GetComponent<UITexture>().mainTexture = Tex_on;
                // The clip goes to the A12KeysScr on the grandparent; a null clip is passed
                // through unchanged.
                transform.parent.parent.GetComponent<A12KeysScr>().Play_sound(clip);
            }
            else
            {
                GetComponent<UITexture>().mainTexture = Tex_off;
            }
        }
    }


}
