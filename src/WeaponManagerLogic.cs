using UnityEngine;

/// <summary>
/// The weapon screen: one weapon at a time (the one handed on by the previous scene, else the main
/// weapon; OnNext/OnPrevious page through all), with its stats, level stars, the price of buying or
/// upgrading it, its clips, and the choice of the slot it goes in (ChooseEquipIndexController).
/// </summary>
public class WeaponManagerLogic : MonoBehaviour {

	public TopBarLogic topBar;
	// Popups are opened under the camera.
	public Transform camera;

	public UILabel nameLabel;
	public UISprite weaponSprite;
	// A model holder per weapon, named after it; only the current weapon's is shown.
	public Transform models;
	public UIWeaponStarController star;
	public UILabel damageLabel;
	public WeaponUIProgress damageProgress;
	public WeaponUIProgress accProgress;
	public WeaponUIProgress fireProgress;
	public WeaponUIProgress reloadProgress;
	public WeaponUIProgress clipProgress;

	// Buy or upgrade: hidden at the top level.
	public GameObject buyBtn;
	public UISprite priceSprite;
	public UILabel priceLabel;
	// Clips: only for an owned weapon.
	public GameObject ammoBtn;
	public UILabel ammoLabel;
	public UILabel ammoPriceLabel;
	public GameObject equipBtn;

	public Transform chooseEquipIndex;
	public GameObject unlockRightSlot;
	public UILabel unlockRightSlotPriceLabel;
	public GameObject luckOfMoneyGameObject;

	public UserWeapon weapon;

	void Start() {
		updateWeaponData(true);
	}

	/// <summary>
	/// Shows the current weapon; with pickWeapon the weapon handed on by the previous scene (taken
	/// once) or else the main weapon becomes the current one first.
	/// </summary>
	public void updateWeaponData(bool pickWeapon) {
		GameSetting gs = GameSetting.GetInstance();
		if (pickWeapon || weapon == null) {
			UserWeapon handed = LevelController.GetInstance().transmitObject as UserWeapon;
			if (handed != null) {
				LevelController.GetInstance().transmitObject = null;
			}
			weapon = handed ?? gs.mainWeapon ?? gs.weapons[0];
		}
		nameLabel.text = weapon.showName;
		weaponSprite.spriteName = weapon.name;
		foreach (Transform model in models) {
			model.gameObject.SetActive(model.name == weapon.name);
		}
		star.setStar(weapon.maxLevel, weapon.level);
		damageLabel.text = weapon.Rdamage.ToString();
		damageProgress.rate = weapon.Rdamage;
		accProgress.rate = weapon.Racc;
		fireProgress.rate = weapon.RfireRate;
		reloadProgress.rate = weapon.RreloadRate;
		clipProgress.rate = weapon.Rammo;
		// Only the damage of the next level is known to the weapon; the other bars show no preview.
		damageProgress.nextLevelRate = weapon.hasWeapon() ? weapon.NextLevelRdamage : 0;
		accProgress.nextLevelRate = 0;
		fireProgress.nextLevelRate = 0;
		reloadProgress.nextLevelRate = 0;
		clipProgress.nextLevelRate = 0;

		bool owned = weapon.hasWeapon();
		buyBtn.SetActive(!owned || weapon.level < weapon.maxLevel);
		Resource price = weapon.nextLevelResource;
		priceSprite.spriteName = price.gold > 0 ? "gold" : "cash";
		priceLabel.text = (price.gold > 0 ? price.gold : price.cash).ToString();
		ammoBtn.SetActive(owned);
		equipBtn.SetActive(owned);
		ammoLabel.text = owned ? gs.GetPackItem(weapon.id).num.ToString() : string.Empty;
		ammoPriceLabel.text = weapon.buyAmmoResource().cash.ToString();
		topBar.updateUserInfo();
	}

	public void OnNext() {
		page(1);
	}

	public void OnPrevious() {
		page(-1);
	}

	private void page(int step) {
		UserWeapon[] weapons = GameSetting.GetInstance().weapons;
		int index = System.Array.IndexOf(weapons, weapon);
		weapon = weapons[(index + step + weapons.Length) % weapons.Length];
		updateWeaponData(false);
	}

	// Buys the weapon, or its next level; short of money, the luck-of-money prompt shows.
	public void OnBuy() {
		if (!weapon.buy()) {
			ShowLuckOfMoney(weapon.nextLevelResource);
		}
		updateWeaponData(false);
	}

	public void OnBuyAmmo() {
		if (!GameSetting.GetInstance().buyAmmo(weapon)) {
			ShowLuckOfMoney(weapon.buyAmmoResource());
		}
		updateWeaponData(false);
	}

	// Asks which slot, left or right, the weapon goes in.
	public void OnEquip() {
		ChooseEquipIndexController choose = PopupOpener.Open(chooseEquipIndex, camera, -15).GetComponent<ChooseEquipIndexController>();
		choose.weaponManagerLogic = this;
		choose.weapon = weapon;
		choose.updateData();
	}

	/// <summary>
	/// The right slot is still locked: shows its price; OnUnlockRightWeaponSlot pays it.
	/// </summary>
	public void ShowUnlockRightWeaponSlot() {
		Resource price = GameSetting.GetInstance().playerConfiguration.rightWeapon.resource;
		unlockRightSlotPriceLabel.text = (price.gold > 0 ? price.gold : price.cash).ToString();
		unlockRightSlot.SetActive(true);
	}

	// Unlocks the right slot and puts the weapon in it; short of money, the prompt shows.
	public void OnUnlockRightWeaponSlot() {
		unlockRightSlot.SetActive(false);
		PlayerConfiguration.EquipSlot slot = GameSetting.GetInstance().playerConfiguration.rightWeapon;
		if (GameSetting.GetInstance().unlockSlot(slot)) {
			GameSetting.GetInstance().secondWeapon = weapon;
		} else {
			ShowLuckOfMoney(slot.resource);
		}
		updateWeaponData(false);
	}

	public void OnCloseUnlockRightWeaponSlot() {
		unlockRightSlot.SetActive(false);
	}

	public void ShowLuckOfMoney(Resource r) {
		PopupOpener.ShowLuckOfMoney(luckOfMoneyGameObject, camera, gameObject, r);
	}
}
