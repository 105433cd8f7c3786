using UnityEngine;

public class FadePanels : MonoBehaviour {

	public GameObject advPanel;

    void OnPress(bool pressed) {
        if (pressed) {
			// Only a panel that is currently rolled out is played back; otherwise the press does
			// nothing.
			if (AdvPanelRoll.statePanel) {
				advPanel.GetComponent<AdvPanelRoll>().playBack(); // hide panel.
			} // end 'if'.
	
		} // end 'if'.
		
	} // end function.
} // end class.
