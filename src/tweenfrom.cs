/*
 * After 0.1 s, copies the object's current local position into TweenPosition.from.
 */
using UnityEngine;

public class tweenfrom : MonoBehaviour {

	void Start ()
    {
        Invoke("inv", 0.1f);
    }
	
    void inv()
    {
        GetComponent<TweenPosition>().from = transform.localPosition;
    }
}
