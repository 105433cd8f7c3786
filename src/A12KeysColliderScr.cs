using UnityEngine;

public class A12KeysColliderScr : MonoBehaviour
{
    public bool isPressed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Touch sets the pressed state directly; dragging across the collider also counts as a press.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            isPressed = true;
        }
        else
        {
            isPressed = false;
        }
    }

    void OnDragOver()
    {
        isPressed = true;
    }

    void OnDragOut()
    {
        isPressed = false;
    }

}
