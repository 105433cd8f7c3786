using UnityEngine;

/// <summary>
/// The pads' shared loop clock: tau is the time since T0 within the loop of the given length, and
/// it stands still while pause is set.
/// </summary>
public class PresetScr : MonoBehaviour
{
    public float loop = 4f;
    public float T0;
    public bool pause;

    public float tau
    {
        get { return (Time.time - T0) % loop; }
    }

    void Start()
    {
        T0 = Time.time;
    }

    void Update()
    {
        if (pause)
        {
            T0 += Time.deltaTime;
        }
    }
}
