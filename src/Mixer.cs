/*
 * Routes the scene's audio through mixer groups and sets effect parameters on them. Start writes
 * initial values for m[1] to m[3] and main, then routes everything to main. OnOff picks one of
 * m[0] to m[3] as the current group c, and HiOn temporarily swaps in the matching him group. GoMix
 * does every reroute.
 */
using UnityEngine;

public class Mixer : MonoBehaviour {

	public UnityEngine.Audio.AudioMixerGroup[] m;
	public UnityEngine.Audio.AudioMixerGroup[] him;
	public UnityEngine.Audio.AudioMixerGroup main;
	public UnityEngine.Audio.AudioMixerGroup c;
	
	public bool gyro;
	public GameObject mic;
	public bool oncegyro;
	
	private float q = 0.0f;
	private float w = 0.0f;

	void Start () {
		m[1].audioMixer.SetFloat("Res", 0.575f);
		m[1].audioMixer.SetFloat("Cut", 5150f);
		 
		m[2].audioMixer.SetFloat("Rate", 1.0f);
		m[2].audioMixer.SetFloat("Depth", 0.5f);
		 
		m[3].audioMixer.SetFloat("Delay", 150f);
		m[3].audioMixer.SetFloat("Decay", 0.15f);
		 
		main.audioMixer.SetFloat("Level", 0.0f);
		 
		 gyro = false;
		 oncegyro = false;
		 c = main;
		 GoMix (c);
	} // end function.
	 
	void Update () {
		if (gyro) {
			// The squared acceleration magnitude is scaled and clamped, so at rest (magnitude
			// about 1) Level is 0.4*1/2 = 0.2, and from a squared magnitude of 2 upward it stays
			// at 0.4.
			main.audioMixer.SetFloat("Level", Mathf.Clamp(0.4f*((Mathf.Pow(Input.acceleration.x, 2) + Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2)))/2, 0.0f, 0.4f));
		} else if (oncegyro) { 
				// With gyro off, a set oncegyro resets Level to 0 once, then clears itself.
				oncegyro = false;
				main.audioMixer.SetFloat("Level", 0.0f);
		} // end 'if'.
	} // end function.

	public void biquad (float cut, float res) {
		m[1].audioMixer.SetFloat("Cut", cut);
		m[1].audioMixer.SetFloat("Res", res);
	} // end function.

	 public void flanger (float rate, float depth) {
		 m[2].audioMixer.SetFloat("Rate", rate);
		 m[2].audioMixer.SetFloat("Depth", depth);
	} // end function.
	 
	 public void delay (float delay, float decay) {
		 m[3].audioMixer.SetFloat("Delay", delay);
		 m[3].audioMixer.SetFloat("Decay", decay);
	} // end function.
	 
	 public void distortion (float dist) {
		 main.audioMixer.SetFloat("Dist", dist);
	} // end function.
			
	 public void OnOff (int i) {
		 gyro = false;
		 oncegyro = false;
		 // Any i outside 0 to 3 keeps the previous c but still clears both gyro flags and
		 // reroutes.
		 switch (i) {
		 	case 0:
		 		c = m[0];
		 	break;
		 	case 1:
		 		c = m[1];
		 	break;
		 	case 2:
		 		c = m[2];
		 	break;
		 	case 3:
		 		c = m[3];
		 	break;
	 	} // end 'switch'.
		 
		 GoMix(c);
	} // end function

	public void HiOn(bool fi) {
		if (fi) {
			// While c is still main, as Start leaves it, no branch matches and nothing is
			// rerouted.
			if (c == m[0]) {
				GoMix(him[0]);
			} // end 'if'.
			
			if (c == m[1]) {
				GoMix(him[1]);
			} // end 'if'.
			
			if (c == m[2]) {
				GoMix(him[2]);
			} // end 'if'.
			
			if (c == m[3]) {
				GoMix(him[3]);
			} // end 'if'.
		}  else {
			GoMix(c);
		} // end 'if'.
	} // end function.

	/// <summary>
	/// Every object tagged "ABC" or "fx", and mic, must carry an AudioSource.
	/// </summary>
	private void GoMix(UnityEngine.Audio.AudioMixerGroup amg) {
		foreach (GameObject dc in GameObject.FindGameObjectsWithTag("ABC")) {
			dc.GetComponent<AudioSource>().outputAudioMixerGroup = amg;
		}
		
		foreach (GameObject dc in GameObject.FindGameObjectsWithTag("fx")) {
			dc.GetComponent<AudioSource>().outputAudioMixerGroup = amg;
		}
		
		mic.GetComponent<AudioSource>().outputAudioMixerGroup = amg;
	} // end function.
} // end class.
