using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Equip screen: the player's slots (two weapons, the item slots, the grenade, body armour,
/// gloves, golden clip, golden bullet) and a table listing what fits the slot in focus. Each slot
/// is an EquipItemFrame child of slotFrames named after its slot ("mainWeaponSlot",
/// "secondWeaponSlot", "itemSlot0".., "grenadeSlot", "bulletProofSlot", "gloveSlot",
/// "goldenClipSlot", "goldenBulletSlot") with optional children "icon" (UISprite), "num"
/// (EuiqpItemNumController) and "lock".
/// </summary>
public class EquipManagerLogic : MonoBehaviour {

	public TopBarLogic topBar;
	// Popups are opened under the camera.
	public Transform camera;
	public Transform slotFrames;
	// Marks the slot in focus.
	public Transform forceSign;

	public UIGrid grid;
	public Transform weaponCell;
	public Transform itemCell;
	public Transform characterCell;

	public Transform buyConfirm;
	public Transform weaponCompare;
	public Transform shopCharacterBuyConfirm;
	public Transform shopItemBuyConfirm;
	public GameObject luckOfMoneyGameObject;

	public string lastForceSlotName;

	void Start() {
		Transform main = slotFrames.Find("mainWeaponSlot");
		SetForceSlot(main != null ? main.gameObject : null, "mainWeaponSlot");
	}

	/// <summary>
	/// Focuses a slot and lists what fits it. A locked slot is unlocked first for its price; when
	/// the money is short the luck-of-money prompt shows and the focus stays where it was.
	/// </summary>
	public void SetForceSlot(GameObject obj, string name) {
		PlayerConfiguration.EquipSlot slot = lockableSlot(name);
		if (slot != null && slot.unlockState < 1) {
			if (!GameSetting.GetInstance().unlockSlot(slot)) {
				ShowLuckOfMoney(slot.resource);
				return;
			}
		}
		lastForceSlotName = name;
		if (forceSign != null && obj != null) {
			forceSign.position = obj.transform.position;
		}
		updateTable();
		UpdateDataInTable();
	}

	// The item slot, or the right weapon slot, that name stands for; null for the others.
	private PlayerConfiguration.EquipSlot lockableSlot(string name) {
		PlayerConfiguration pc = GameSetting.GetInstance().playerConfiguration;
		if (name == "secondWeaponSlot") {
			return pc.rightWeapon;
		}
		int index = itemSlotIndex(name);
		return index >= 0 ? pc.itemSlots[index] : null;
	}

	private int itemSlotIndex(string name) {
		int index;
		if (name != null && name.StartsWith("itemSlot") && int.TryParse(name.Substring(8), out index)
			&& index >= 0 && index < GameSetting.GetInstance().playerConfiguration.itemSlots.Length) {
			return index;
		}
		return -1;
	}

	private bool isWeaponSlot(string name) {
		return name == "mainWeaponSlot" || name == "secondWeaponSlot";
	}

	/// <summary>
	/// The item in the focused item or grenade slot; null when the slot is empty or holds no item.
	/// </summary>
	public WeaponConfiguration.ShopItem currentForceItemSlotShopItem() {
		PlayerConfiguration pc = GameSetting.GetInstance().playerConfiguration;
		int index = itemSlotIndex(lastForceSlotName);
		if (index >= 0) {
			return GameSetting.GetInstance().GetItemWithId(pc.itemSlots[index].itemId);
		}
		if (lastForceSlotName == "grenadeSlot") {
			return GameSetting.GetInstance().GetItemWithId(pc.grenade.itemId);
		}
		return null;
	}

	// Rebuilds the table for the slot in focus.
	private void updateTable() {
		for (int i = grid.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate(grid.transform.GetChild(i).gameObject);
		}
		GameSetting gs = GameSetting.GetInstance();
		WeaponConfiguration wc = gs.weaponConfiguration;
		if (isWeaponSlot(lastForceSlotName)) {
			// Owned weapons first, then those for sale, then the locked ones.
			List<UserWeapon> list = new List<UserWeapon>();
			foreach (UserWeapon w in gs.weapons) if (w.hasWeapon()) list.Add(w);
			foreach (UserWeapon w in gs.weapons) if (!w.hasWeapon() && !w.isLocked) list.Add(w);
			foreach (UserWeapon w in gs.weapons) if (w.isLocked) list.Add(w);
			foreach (UserWeapon w in list) {
				EquipTableWeaponCell cell = newCell(weaponCell).GetComponent<EquipTableWeaponCell>();
				cell.manager = this;
				cell.weapon = w;
			}
		} else if (itemSlotIndex(lastForceSlotName) >= 0 || lastForceSlotName == "grenadeSlot") {
			WeaponConfiguration.ShopItem[] items;
			System.Action<WeaponConfiguration.ShopItem> equip;
			if (lastForceSlotName == "grenadeSlot") {
				items = new WeaponConfiguration.ShopItem[] { wc.normalGrenade, wc.highGrenade, wc.burnGrenade };
				equip = item => {
					gs.equipGrenade(item);
					gs.save();
					UpdateDataInTable();
				};
			} else {
				int index = itemSlotIndex(lastForceSlotName);
				items = new WeaponConfiguration.ShopItem[] { wc.healthRecover, wc.timeFreeze, wc.headLargen, wc.zombieAttractTarget };
				equip = item => {
					gs.equipItem(item, index);
					UpdateDataInTable();
				};
			}
			foreach (WeaponConfiguration.ShopItem item in items) {
				EquipTableItemCell cell = newCell(itemCell).GetComponent<EquipTableItemCell>();
				cell.manager = this;
				cell.item = item;
				cell.equipAction = equip;
			}
		} else {
			List<WeaponConfiguration.ShopItem> items = new List<WeaponConfiguration.ShopItem>();
			if (lastForceSlotName == "bulletProofSlot") items.AddRange(wc.bulletProofs);
			if (lastForceSlotName == "gloveSlot") items.AddRange(wc.gloves);
			if (lastForceSlotName == "goldenClipSlot") items.Add(wc.goldenClip);
			if (lastForceSlotName == "goldenBulletSlot") items.Add(wc.goldenBullet);
			foreach (WeaponConfiguration.ShopItem item in items) {
				EquipCharacterCell cell = newCell(characterCell).GetComponent<EquipCharacterCell>();
				cell.manager = this;
				cell.characterItem = item;
			}
		}
		grid.Reposition();
	}

	private Transform newCell(Transform prefab) {
		Transform cell = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
		cell.parent = grid.transform;
		cell.localScale = new Vector3(1, 1, 1);
		return cell;
	}

	/// <summary>
	/// Refreshes the cells in place, the slots and the top bar.
	/// </summary>
	public void UpdateDataInTable() {
		foreach (Transform t in grid.transform) {
			EquipTableWeaponCell w = t.GetComponent<EquipTableWeaponCell>();
			if (w != null) w.updateData();
			EquipTableItemCell i = t.GetComponent<EquipTableItemCell>();
			if (i != null) i.updateData();
			EquipCharacterCell c = t.GetComponent<EquipCharacterCell>();
			if (c != null) c.updateData();
		}
		updateSlots();
		topBar.updateUserInfo();
	}

	// Each slot frame shows what is in it, its count where it has one, and its lock.
	private void updateSlots() {
		GameSetting gs = GameSetting.GetInstance();
		PlayerConfiguration pc = gs.playerConfiguration;
		WeaponConfiguration wc = gs.weaponConfiguration;
		foreach (Transform frame in slotFrames) {
			string sprite = null;
			int num = -1;
			PlayerConfiguration.EquipSlot slot = lockableSlot(frame.name);
			WeaponConfiguration.ShopItem item = null;
			if (frame.name == "mainWeaponSlot" && gs.mainWeapon != null) sprite = gs.mainWeapon.name;
			if (frame.name == "secondWeaponSlot" && gs.secondWeapon != null) sprite = gs.secondWeapon.name;
			if (itemSlotIndex(frame.name) >= 0) item = gs.GetItemWithId(slot.itemId);
			if (frame.name == "grenadeSlot") item = gs.GetItemWithId(pc.grenade.itemId);
			if (item != null) num = gs.getPackItemNum(item.id);
			if (frame.name == "bulletProofSlot") item = gs.bulletProofWithId(pc.bulletProof.itemId);
			if (frame.name == "gloveSlot") item = gs.gloveWithId(pc.glove.itemId);
			if (frame.name == "goldenClipSlot" && pc.goldenClip.itemId == wc.goldenClip.id) item = wc.goldenClip;
			if (frame.name == "goldenBulletSlot" && pc.goldenBullet.itemId == wc.goldenBullet.id) item = wc.goldenBullet;
			if (item != null) sprite = item.altasName;

			Transform icon = frame.Find("icon");
			if (icon != null) {
				icon.gameObject.SetActive(sprite != null);
				icon.GetComponent<UISprite>().spriteName = sprite ?? string.Empty;
			}
			Transform numObject = frame.Find("num");
			if (numObject != null) {
				numObject.GetComponent<EuiqpItemNumController>().setNum(num);
			}
			Transform lockObject = frame.Find("lock");
			if (lockObject != null) {
				lockObject.gameObject.SetActive(slot != null && slot.unlockState < 1);
			}
		}
	}

	/// <summary>
	/// Puts an owned weapon in the weapon slot in focus (the main one unless the second is).
	/// </summary>
	public void OnEquipWeapon(UserWeapon w) {
		if (lastForceSlotName == "secondWeaponSlot") {
			GameSetting.GetInstance().secondWeapon = w;
		} else {
			GameSetting.GetInstance().mainWeapon = w;
		}
		UpdateDataInTable();
	}

	public void OnEquipCharacter(WeaponConfiguration.ShopItem item) {
		GameSetting.GetInstance().equipCharacter(item);
		UpdateDataInTable();
	}

	public void OnBuyCharacter(WeaponConfiguration.ShopItem item) {
		ShopCharacterBuyConfirm confirm = PopupOpener.Open(shopCharacterBuyConfirm, camera, -15).GetComponent<ShopCharacterBuyConfirm>();
		confirm.item = item;
		confirm.updateGameObject = gameObject;
		confirm.updateData();
	}

	public void OnBuyItems(WeaponConfiguration.ShopItem item) {
		ShopItemBuyConfirm confirm = PopupOpener.Open(shopItemBuyConfirm, camera, -15).GetComponent<ShopItemBuyConfirm>();
		confirm.item = item;
		confirm.updateGameObject = gameObject;
		confirm.updateData();
	}

	// Sent by ShopCharacterBuyConfirm after a purchase: a bought piece goes on if its slot is empty.
	public void tryEquipAutomatic(WeaponConfiguration.ShopItem item) {
		GameSetting.GetInstance().tryEquipCharacter(item);
		topBar.updateUserInfo();
	}

	public void showBuyConfirm(UserWeapon w) {
		BuyConfirmLogic confirm = PopupOpener.Open(buyConfirm, camera, -15).GetComponent<BuyConfirmLogic>();
		confirm.equipManagerLogic = this;
		confirm.setWeaponInfo(w);
	}

	/// <summary>
	/// Compares the weapon in the focused slot (left) with w (right).
	/// </summary>
	public void ShowCompare(UserWeapon w) {
		EquipWeaponCompareManager compare = PopupOpener.Open(weaponCompare, camera, -15).GetComponent<EquipWeaponCompareManager>();
		compare.leftWeapon = lastForceSlotName == "secondWeaponSlot" ? GameSetting.GetInstance().secondWeapon : GameSetting.GetInstance().mainWeapon;
		compare.rightWeapon = w;
		compare.UpdateData();
	}

	public void ShowLuckOfMoney(Resource r) {
		PopupOpener.ShowLuckOfMoney(luckOfMoneyGameObject, camera, gameObject, r);
	}
}
