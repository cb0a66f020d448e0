using UnityEngine;

/// <summary>
/// The spinner's hold on the UI camera's input: taps are switched off while the wheel turns, and
/// enableMouseOrTouch gives them back.
/// </summary>
public class UIInputSwitch : MonoBehaviour {

	public UICamera uiCamera;

	public void enableMouseOrTouch() {
		uiCamera.useMouse = true;
		uiCamera.useTouch = true;
	}
}
