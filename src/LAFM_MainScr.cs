using UnityEngine;

/// <summary>
/// Records the microphone into a mic pad. Init starts recording and shows the pad's
/// LAFM_progress_bar; FinishRec ends it, trims the clip to what was recorded, gives it to the
/// pad's AudioSource and hides the bar.
/// </summary>
public class LAFM_MainScr : MonoBehaviour
{
    public bool isRecording_sv;
    public int maxSeconds = 60;
    public int frequency = 44100;

    private GameObject pad;
    private AudioClip recording;

    public void Init(GameObject target)
    {
        pad = target;
        recording = Microphone.Start(null, false, maxSeconds, frequency);
        isRecording_sv = true;
        pad.transform.FindChild("LAFM_progress_bar").GetComponent<UISprite>().alpha = 1;
    }

    public void FinishRec()
    {
        int length = Microphone.GetPosition(null);
        Microphone.End(null);
        isRecording_sv = false;

        float[] samples = new float[length * recording.channels];
        recording.GetData(samples, 0);
        AudioClip clip = AudioClip.Create("MicLoop", length, recording.channels, recording.frequency, false);
        clip.SetData(samples, 0);

        pad.GetComponent<AudioSource>().clip = clip;
        pad.transform.FindChild("LAFM_progress_bar").GetComponent<UISprite>().alpha = 0;
    }
}
