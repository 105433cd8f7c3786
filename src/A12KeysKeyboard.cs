/*
 * Lets one or two physical keys drive the child named "12Keys_key_collider1" by sending it
 * OnPress, so keyboard input sets the same pressed flag as touch. isPressed remembers what was
 * last sent, so each press cycle produces one true and one false message.
 */
using UnityEngine;

public class A12KeysKeyboard : MonoBehaviour
{
    public KeyCode V_key;
    public KeyCode V_key2;

    bool isPressed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // With no second key, only V_key is watched.
        if (V_key2 == KeyCode.None)
        {
            if (isPressed)
            {
                if (Input.GetKeyUp(V_key))
                {
                    // DontRequireReceiver means no error is raised if the child has no OnPress
                    // handler.
                    transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    isPressed = false;
                }
            }
            else
            {
                if (Input.GetKeyDown(V_key))
                {
                    transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    isPressed = true;
                }
            }
        }
        else
        {
            if (isPressed)
            {
                // Releasing either key ends the press, even while the other is still held down.
                if (Input.GetKeyUp(V_key) || Input.GetKeyUp(V_key2))
                {
                    transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    isPressed = false;
                }
            }
            else
            {
                // Either key starts the press; a second key going down while already pressed sends
                // nothing.
                if (Input.GetKeyDown(V_key) || Input.GetKeyDown(V_key2))
                {
                    transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    isPressed = true;
                }
            }
        }
    }


}
