using UnityEngine;

/// <summary>
/// The endless sniper entry on the map: shows from which level the endless mode opens and whether
/// the player has reached it.
/// </summary>
public class EndlessSniperMissionViewController : MonoBehaviour {
	public const int UnlockLevel = 5;

	public GameEntry gameEntry;
	public UILabel levelLabel;
	public GameObject lockObject;

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver) {
			OnClose();
		}
	}

	public void updateData() {
		levelLabel.text = "Lv." + UnlockLevel;
		lockObject.SetActive(GameSetting.GetInstance().playerConfiguration.GetLevel() < UnlockLevel);
	}

	public void OnClose() {
		gameEntry.updateTopBar();
		Destroy(gameObject);
	}
}
