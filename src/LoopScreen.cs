using UnityEngine;

public class LoopScreen : MonoBehaviour {

	public GameObject[] fxbtns;
	public GameObject mic;
	
	/// <summary>
	/// Resets the screen in order: tool panels, sounds, recording, then FX.
	/// </summary>
	public void OnClick() {
		// properly reset all buttons in ToolsBtns:
		foreach (GameObject a in GameObject.FindGameObjectsWithTag("ToolsBtns")) {
			if (a.GetComponent<PanelSwitcher>().isActive == true) {
				a.GetComponent<PanelSwitcher>().clicked();
			} // end 'if'.
		} // end 'foreach'.
	
		// 'cause now we are using one piano streamer - the pad under it - just turn off all sounds.
		foreach (GameObject dc in GameObject.FindGameObjectsWithTag("ABC")) {
			// Every active "ABC" pad is stopped, not just the one playing.
			dc.GetComponent<Player>().stopp();
		} // end 'foreach'.
		
		// turn off rec_mode:
		PlayerPrefs.SetInt("Rec", 0);
		mic.GetComponent<AudioSource>().Stop();
		mic.GetComponent<goMic>().SetOffPrefs();
		
		// reset FX:
		if (FXButton.stateFX) {
			// Finds the FX button by object name, so the scene object must be called "FXbtnsprt".
			GameObject.Find("FXbtnsprt").GetComponent<FXButton>().ChangeStateToFalse();
		} // end 'if' 1.
	
		// set false all FX if they are on:
		if (FXSwitcher_FX.FXFX || FXSwitcher_Biquad.FXBiquad || FXSwitcher_Delay.FXDelay) {
			// fxbtns must hold Delay, FX and Biquad switchers at indexes 0, 1 and 2. All three are
			// switched off even if only one was on.
			fxbtns[0].GetComponent<FXSwitcher_Delay>().SetFXFalse();
			fxbtns[1].GetComponent<FXSwitcher_FX>().SetFXFalse();
			fxbtns[2].GetComponent<FXSwitcher_Biquad>().SetFXFalse();
		} // end 'if'.
		
	} // end function.
} // end class.
