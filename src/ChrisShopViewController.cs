using UnityEngine;

/// <summary>
/// The Christmas screen: the player's Christmas resources (hats, gingerbread, snow, trees) and the
/// weapon handed on from the gift weapon popup. The gift boxes call showBoxResourceAnim once they
/// have added their content.
/// </summary>
public class ChrisShopViewController : MonoBehaviour {

	public TopBarLogic topBar;
	public UILabel hatLabel;
	public UILabel gingerbreadLabel;
	public UILabel snowLabel;
	public UILabel treeLabel;
	// The weapon handed on by ChrisShopGiftWeapon; hidden when none was.
	public GameObject giftWeaponObject;
	public UISprite giftWeaponSprite;
	public UILabel giftWeaponLabel;

	public UserWeapon giftWeapon;

	void Start() {
		UserWeapon handed = LevelController.GetInstance().transmitObject as UserWeapon;
		if (handed != null) {
			giftWeapon = handed;
			LevelController.GetInstance().transmitObject = null;
		}
		giftWeaponObject.SetActive(giftWeapon != null);
		if (giftWeapon != null) {
			giftWeaponSprite.spriteName = giftWeapon.name;
			giftWeaponLabel.text = giftWeapon.showName;
		}
		showResource();
	}

	// The resources changed (a box was opened): the counters show the new amounts with a pulse.
	public void showBoxResourceAnim() {
		showResource();
		foreach (UILabel label in new UILabel[] { hatLabel, gingerbreadLabel, snowLabel, treeLabel }) {
			TweenScale pulse = label.GetComponent<TweenScale>();
			if (pulse != null) {
				pulse.enabled = true;
				pulse.Reset();
			}
		}
		topBar.updateUserInfo();
	}

	private void showResource() {
		ChrisResource r = GameSetting.GetInstance().playerConfiguration.chrisResource;
		hatLabel.text = r.hat.ToString();
		gingerbreadLabel.text = r.gingerbread.ToString();
		snowLabel.text = r.snow.ToString();
		treeLabel.text = r.tree.ToString();
	}
}
