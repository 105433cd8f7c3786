/*
 * Mutes all audio while an interstitial ad is showing and restores it when the ad closes. The
 * object survives scene loads. The G and H keys trigger the same pause and resume by hand.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class pauseScript : MonoBehaviour {

	public List<AudioSource> listOfAudio;
	public List<AudioSource> listOfMuteAudio;
	public bool onStart;
	public bool state;

	void Awake() {
        AMEvents.Ad.Interstitial.Impression += OnPause;
        AMEvents.Ad.Interstitial.Closed += OffPause;
        AMEvents.Ad.Interstitial.Impression += OnPause;
        AMEvents.Ad.Interstitial.Closed += OffPause;
    }

    void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Unmutes only the sources that OnPause muted itself and that still exist. Sources that were
	/// already muted stay muted.
	/// </summary>
	public void OffPause() {
		state = false;
		for(int i=0; i<listOfMuteAudio.Count; i++) {
			if(listOfMuteAudio[i]!=null) {
				listOfMuteAudio [i].mute = false;
			}
		}
	}
	
	public void OnPause() {
		// This guard keeps a second pause from rebuilding the list while everything is already
		// muted, which would leave nothing to unmute.
		if(state==false) {
			state = true;
			listOfAudio.Clear();
			listOfMuteAudio.Clear();
			
			listOfAudio = FindObjectsOfType (typeof(AudioSource)).Cast<AudioSource>().ToList();
			
			for(int i=0; i<listOfAudio.Count; i++) {
				if(listOfAudio[i].mute==false) {
					listOfAudio [i].mute = true;
					listOfMuteAudio.Add (listOfAudio[i]);
				}
			}
		}
	}

	 void Update () {
		if(Input.GetKeyDown(KeyCode.G)==true) {
			OnPause();
		}
		if(Input.GetKeyDown(KeyCode.H)==true) {
			OffPause();
		}
	}

    void OnDestroy()
    {
        AMEvents.Ad.Interstitial.Impression -= OnPause;
        AMEvents.Ad.Interstitial.Closed -= OffPause;
        AMEvents.Ad.Interstitial.Impression -= OnPause;
        AMEvents.Ad.Interstitial.Closed -= OffPause;
    }
}
