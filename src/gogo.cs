/*
 * Keeps a 0/1 PlayerPrefs value "ali" that starts at 0 and is flipped and logged on each click;
 * Update sets the sprite name from it every frame.
 */
using UnityEngine;

public class gogo : MonoBehaviour {
	void Start () {
        PlayerPrefs.SetInt("ali", 0);
    }

    void OnClick()
    {
        if(PlayerPrefs.GetInt("ali") == 1)
        {
            PlayerPrefs.SetInt("ali", 0);
        }
        else
        {
            PlayerPrefs.SetInt("ali", 1);
        }
        Debug.Log(PlayerPrefs.GetInt("ali"));
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("ali") == 1)
        {
            GetComponent<UISprite>().spriteName = "theme off";
        }
        else
        {
            GetComponent<UISprite>().spriteName = "scroll ";
        }
    }
}
