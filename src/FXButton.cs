using UnityEngine;

/// <summary>
/// Toggles the FX window over the pad player. The toggle state is static, so LoopScreen and other
/// scripts read and clear the same flag.
/// </summary>
public class FXButton : MonoBehaviour
{
    public GameObject fxbg; // our FX background.
    public GameObject fxall; // our parent object for all 3 fx switchers - to set alpha = 1.
    public GameObject mainall; // parent object for pad player - to reset after FX.

	public GameObject trigger; // showDrag button
	
	public Texture button_on, button_off; // normal button states.
	
	public Texture piano_off, fx_off, volume_off, pitch_off, pan_off; // ToolsBtns normal states - to prevent double drag
	
	public static bool stateFX; // public prop, use it in PressTool script.
	
	void Start() {
		// The showDrag trigger starts hidden and only appears while the FX window is open.
		trigger.SetActive(false); 
	}

    void OnPress(bool pressed) {
        // Acts on press-down only; the release call does nothing. Any open tool panel is closed
        // first so it does not stay active under the FX window.
        if (pressed) { // set all toolsbtns to normal state
            foreach (GameObject dc in GameObject.FindGameObjectsWithTag("ToolsBtns")) {
                if (dc.GetComponent<PanelSwitcher>().isActive) {
                    dc.GetComponent<PanelSwitcher>().clicked();
                }
	        }

            // stateFX flips on every press, so the button alternates between these two branches.
            if (stateFX) {
                GameObject.Find("ButtonsAnchorFX").GetComponent<UIWidget>().alpha = 0.0f; // hide FX panel
				mainall.GetComponent<UIWidget>().alpha = 1.0f; // return main alpha to normal
                fxbg.GetComponent<UITexture>().alpha = 0.0f; // return FX bg to normal
				fxall.GetComponent<UIWidget>().alpha = 0.0f; // return FX stuff to normal
					
					trigger.SetActive(false);
					
					GetComponent<UITexture>().mainTexture = button_off;
					stateFX = false; // button now is off
			}
            else {
                GameObject.Find("ButtonsAnchorFX").GetComponent<UIWidget>().alpha = 1.0f; // show FX panel
				mainall.GetComponent<UIWidget>().alpha = 0.0f; // hide main
                fxbg.GetComponent<UITexture>().alpha = 1.0f; // show background of FX window
				fxall.GetComponent<UIWidget>().alpha = 1.0f; // show FX stuff
				
					trigger.SetActive(true);
					
					GetComponent<UITexture>().mainTexture = button_on;
					stateFX = true; // button now is on
				}
		}
	} // end function.
	
	void showDrag() {
		trigger.SetActive(true);
	} // end function.
	
	/// <summary>
	/// Turns FX off without toggling, for callers like LoopScreen that need a known off state.
	/// Unlike the press handler, it leaves ButtonsAnchorFX alpha untouched.
	/// </summary>
	public void ChangeStateToFalse() {
				mainall.GetComponent<UIWidget>().alpha = 1.0f; // return main alpha to normal
                fxbg.GetComponent<UITexture>().alpha = 0.0f; // return FX bg to normal
				fxall.GetComponent<UIWidget>().alpha = 0.0f; // return FX stuff to normal
					
					trigger.SetActive(false);
					
					GetComponent<UITexture>().mainTexture = button_off;
					stateFX = false; // button now is off
	} // end function.
} // end class.
