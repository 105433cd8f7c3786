using UnityEngine;

/// <summary>
/// Holds the flag for recording the app's output, which pauser saves and restores.
/// </summary>
public class AudioListenerRecorder : MonoBehaviour
{
    public bool recOutput;
}
