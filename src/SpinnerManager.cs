using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Spinner screen: a wheel of prizes (gold, cash or items, each with a count) kept for the day
/// in PlayerConfiguration.spinnerItemList. A prize once received stays marked; when all are
/// received a new wheel is built. OnGetAll offers every prize left for gold at once.
/// </summary>
public class SpinnerManager : MonoBehaviour {

	// What one get-all costs per prize left.
	public const int getAllGoldPerItem = 5;

	public TopBarLogic topBar;
	public UIInputSwitch uicamera;
	// Popups are opened under the camera.
	public Transform camera;
	public SpinnerSlot[] slots;
	public UILabel freeSpinLabel;
	public UILabel getAllPriceLabel;
	public Transform oneKeyAllPopup;
	public GameObject luckOfMoneyGameObject;

	private List<SpinnerItem> itemList = new List<SpinnerItem>();

	void Start() {
		buildItemList();
		updateData();
		updateSpinInfo();
	}

	/// <summary>
	/// Takes the day's wheel from the player's settings; builds a new one (in prize-table order) when
	/// there is none or every prize has been received.
	/// </summary>
	public void buildItemList() {
		itemList.Clear();
		PlayerConfiguration pc = GameSetting.GetInstance().playerConfiguration;
		if (pc.spinnerItemList != null) {
			itemList.AddRange(pc.spinnerItemList);
		}
		if (itemList.Count == 0 || itemList.TrueForAll(i => i.hasReceived)) {
			itemList.Clear();
			WeaponConfiguration wc = GameSetting.GetInstance().weaponConfiguration;
			itemList.Add(new SpinnerItem("gold", "gold", 5));
			itemList.Add(new SpinnerItem("cash", "cash", 1000));
			itemList.Add(new SpinnerItem("cash", "cash", 3000));
			itemList.Add(newItem(wc.normalGrenade, 3));
			itemList.Add(newItem(wc.highGrenade, 2));
			itemList.Add(newItem(wc.burnGrenade, 2));
			itemList.Add(newItem(wc.healthRecover, 2));
			itemList.Add(newItem(wc.timeFreeze, 1));
			itemList.Add(newItem(wc.headLargen, 1));
		}
		save();
	}

	private static SpinnerItem newItem(WeaponConfiguration.ShopItem shopItem, int count) {
		return new SpinnerItem(shopItem.id, shopItem.altasName, count);
	}

	private void save() {
		GameSetting.GetInstance().playerConfiguration.spinnerItemList = itemList.ToArray();
	}

	// Re-rolls the order of the prizes on the wheel.
	public void randomSlots() {
		for (int i = itemList.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			SpinnerItem t = itemList[i];
			itemList[i] = itemList[j];
			itemList[j] = t;
		}
		save();
	}

	// The slots show the wheel; a received prize's slot is hidden.
	public void updateData() {
		for (int i = 0; i < slots.Length; i++) {
			if (i < itemList.Count) {
				slots[i].setSlotContent(itemList[i].count, itemList[i].name);
				slots[i].gameObject.SetActive(!itemList[i].hasReceived);
			} else {
				slots[i].gameObject.SetActive(false);
			}
		}
	}

	public void updateSpinInfo() {
		freeSpinLabel.text = GameSetting.GetInstance().playerConfiguration.freeSpinCount.ToString();
		getAllPriceLabel.text = getAllGold().ToString();
	}

	private int getAllGold() {
		return getAllGoldPerItem * itemList.FindAll(i => !i.hasReceived).Count;
	}

	/// <summary>
	/// Grants a prize to the player (gold, cash, or the item into the pack) and marks it received.
	/// </summary>
	public void GetSpinnerItem(SpinnerItem item) {
		GameSetting gs = GameSetting.GetInstance();
		if (item.id == "gold") {
			gs.addGold(item.count);
		} else if (item.id == "cash") {
			gs.addCash(item.count);
		} else {
			gs.rewardItems(gs.GetItemWithId(item.id), item.count);
		}
		item.hasReceived = true;
		save();
	}

	// Offers every prize left for gold (OneKeyAllPopupViewController).
	public void OnGetAll() {
		Transform clone = PopupOpener.Open(oneKeyAllPopup, camera, -15);
		OneKeyAllPopupViewController popup = clone.GetComponent<OneKeyAllPopupViewController>();
		popup.spinnerManager = this;
		popup.gold = getAllGold();
		popup.setItems(itemList.ToArray());
	}

	public void ShowLuckOfMoney(Resource r) {
		PopupOpener.ShowLuckOfMoney(luckOfMoneyGameObject, camera, gameObject, r);
	}

	/// <summary>
	/// One prize: id is a shop item's id, or "gold" / "cash"; name is its picture.
	/// </summary>
	public class SpinnerItem {
		public string id;
		public string name;
		public int count;
		public bool hasReceived;

		public SpinnerItem() {
		}

		public SpinnerItem(string id, string name, int count) {
			this.id = id;
			this.name = name;
			this.count = count;
		}
	}
}
