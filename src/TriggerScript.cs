/*
 * Swaps a UI texture between on and off images with the press state, and while held rewinds every
 * "ABC"-tagged audio source that has played past 0.2 seconds, stamping the restart time on the
 * preset's PresetScr.
 */
using System.Security.Permissions;
using UnityEngine;

public class TriggerScript : MonoBehaviour {

	public bool isOn = false;
	
	public GameObject preset;
	
	public Texture Tex_on;
	public Texture Tex_off;

	void Start() {
		// The off image is taken from whatever texture the widget starts with, replacing any
		// inspector value.
		Tex_off = GetComponent<UITexture>().mainTexture;
	}

	public void OnSkinChange() {
		if(isOn==false) {
			GetComponent<UITexture>().mainTexture = Tex_off;
		} else {
			GetComponent<UITexture>().mainTexture = Tex_on;
		}
	}
	
	void Update () {
		if(isOn==true) {
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("ABC")) {
				if(obj.GetComponent<AudioSource>().time>0.2f) {
					obj.GetComponent<AudioSource>().time = 0;
					preset.GetComponent<PresetScr>().T0 = Time.time;
				}
			}
		}
	}
	
	void OnPress (bool pressed) {
	isOn = pressed;
		if(pressed==false) {
			GetComponent<UITexture>().mainTexture = Tex_off;
		} else {
			GetComponent<UITexture>().mainTexture = Tex_on;
		}
	}

}
