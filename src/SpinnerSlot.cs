using UnityEngine;

/// <summary>
/// One slot of the spinner: the prize's picture and how many of it the slot gives ("*3").
/// </summary>
public class SpinnerSlot : MonoBehaviour {

	public UISprite sprite;
	public UILabel countLabel;

	public void setSlotContent(int count, string name) {
		gameObject.SetActive(true);
		sprite.spriteName = name;
		sprite.MakePixelPerfect();
		countLabel.text = "*" + count;
	}
}
