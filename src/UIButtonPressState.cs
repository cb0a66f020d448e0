using UnityEngine;

/// <summary>
/// Shows a pressed look on a button: while the button is held its sprite shows the sprite called
/// name (e.g. "buy_btn_force"), and on release the sprite it showed before comes back.
/// </summary>
public class UIButtonPressState : MonoBehaviour {

	// The pressed sprite's name; it hides Object.name on purpose, as the callers set it that way.
	public new string name;

	private string normalSpriteName;

	void OnPress(bool pressed) {
		UISprite sprite = GetComponentInChildren<UISprite>();
		if (sprite == null || string.IsNullOrEmpty(name)) {
			return;
		}
		if (pressed) {
			normalSpriteName = sprite.spriteName;
			sprite.spriteName = name;
		} else if (normalSpriteName != null) {
			sprite.spriteName = normalSpriteName;
			normalSpriteName = null;
		}
	}
}
