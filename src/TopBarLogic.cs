using UnityEngine;

/// <summary>
/// The bar on top of the map and the shops: the player's gold and cash, a loading cover while the
/// next scene loads, and the way back where the bar has a back button.
/// </summary>
public class TopBarLogic : MonoBehaviour {
	public UILabel goldLabel;
	public UILabel cashLabel;
	// Shown by showLoading while the next scene loads.
	public GameObject loadingObject;
	// Set only where the bar leads back (the shops); the map has none.
	public GameObject backBtn;
	// Parents of the popups of this screen: an active child covers the screen.
	public Transform[] popupParents;

	// False while something (loading, a spin) must not be left; set back to true when it ends.
	public bool goBack = true;

	void Start() {
		updateUserInfo();
	}

	void Update() {
		if (backBtn != null && backBtn.activeInHierarchy && Input.GetKeyUp(KeyCode.Escape)) {
			OnBack();
		}
	}

	public void updateUserInfo() {
		Resource r = GameSetting.GetInstance().playerConfiguration.resource;
		goldLabel.text = r.gold.ToString();
		cashLabel.text = r.cash.ToString();
	}

	public bool canGoBack() {
		if (!goBack) {
			return false;
		}
		if (loadingObject != null && loadingObject.activeSelf) {
			return false;
		}
		if (popupParents != null) {
			foreach (Transform parent in popupParents) {
				foreach (Transform child in parent) {
					if (child.gameObject.activeSelf) {
						return false;
					}
				}
			}
		}
		return true;
	}

	public void showLoading() {
		goBack = false;
		if (loadingObject != null) {
			loadingObject.SetActive(true);
		}
	}

	// The free gold has been granted on the device side: the counters show it with a pulse.
	public void OnFreeGold() {
		updateUserInfo();
		TweenScale pulse = goldLabel.GetComponent<TweenScale>();
		if (pulse != null) {
			pulse.enabled = true;
			pulse.Reset();
		}
	}

	public void OnBack() {
		if (!canGoBack()) {
			return;
		}
		showLoading();
		LevelController.GetInstance().backLastLevel();
	}
}
