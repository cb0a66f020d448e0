using UnityEngine;

// The endless-sniper mode's HUD: reads the endless controller.
public class EndlessSniperUIManager : MonoBehaviour {
	public EndlessSniperController endlessSniperController;

	public bool showLuckAmmo {
		get {
			return endlessSniperController.showLuckAmmo;
		}
	}
}
