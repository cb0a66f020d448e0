/*
 * Builds five menu scenes: RegisterShopEquip maps the names shop, Equip, weapon, Spinner and
 * ChrisWeapon to their builders. Each builder first calls SeScreen for the UI root, camera, top
 * bar and Popups parent. It then adds its screen controller under the camera and links the top bar
 * into it; every builder except ChrisWeapon also stores the Popups transform on its controller as
 * camera. Cells and popups are built as parentless objects by SePrefab, which adds their extra
 * buttons, calls Fill and registers the object under a path. SeConfirm, SeLuckOfMoney, SeBox and
 * SeBoxItem wrap the repeated popup shapes.
 */
using System;
using UnityEngine;
using static SceneParts;

// The shop, Equip, weapon, Spinner and ChrisWeapon scenes: a UI root and camera, the top bar
// ("Top"), a "Popups" parent the popups open under, the screen's controller on an object named
// after it, and the cells and popups it instantiates as registered prefabs. Blank art.
public static partial class Scenes {
	static partial void RegisterShopEquip() {
		Scene("shop", BuildShop);
		Scene("Equip", BuildEquip);
		Scene("weapon", BuildWeapon);
		Scene("Spinner", BuildSpinner);
		Scene("ChrisWeapon", BuildChrisWeapon);
	}

	static void BuildShop() {
		// popups.parent is the camera, so the controller, the tab buttons and the panel below are
		// camera children, while popups itself is stored as shop.camera.
		Transform popups = SeScreen(out TopBarLogic top);
		ShopManagerLogic shop = Add<ShopManagerLogic>("ShopManagerLogic", popups.parent);
		shop.topBar = top;
		shop.camera = popups;
		shop.characterBtnSprite = Button("Character", popups.parent, shop.gameObject, "OnCharacter").AddComponent<UISprite>();
		shop.itemsBtnSprite = Button("Items", popups.parent, shop.gameObject, "OnItems").AddComponent<UISprite>();
		shop.bankBtnSprite = Button("Bank", popups.parent, shop.gameObject, "OnBank").AddComponent<UISprite>();
		shop.panel = Add<UIPanel>("Panel", popups.parent);
		FixShopTablePanel fix = shop.panel.gameObject.AddComponent<FixShopTablePanel>();
		// popups.parent.parent climbs from the camera to the UI Root object, where SeScreen put
		// the UIRoot component.
		fix.root = popups.parent.parent.GetComponent<UIRoot>();
		fix.fixedX = 200;
		shop.grid = Add<UIGrid>("Grid", shop.panel.transform);
		shop.grid.arrangement = UIGrid.Arrangement.Vertical;
		shop.grid.cellHeight = 100;
		shop.cnNote = Node("cnNote", shop.grid.transform);
		// Each cell's buy button is added inside the lambda, before SePrefab calls Fill; only the
		// cell's transform is kept on the controller.
		shop.characterCell = SePrefab<ShopCharacterCell>("shop/ShopCharacterCell", c => Button("btn", c.transform, c.gameObject, "OnBuy")).transform;
		shop.itemCell = SePrefab<ShopItemCell>("shop/ShopItemCell", c => Button("buyBtn", c.transform, c.gameObject, "OnBuy")).transform;
		shop.bankCell = SePrefab<ShopBankItemCell>("shop/ShopBankItemCell", c => Button("Buy", c.transform, c.gameObject, "OnBuy")).transform;
		shop.shopCharacterBuyConfirm = SeConfirm<ShopCharacterBuyConfirm>("shop/ShopCharacterBuyConfirm");
		shop.shopItemBuyConfirm = SeConfirm<ShopItemBuyConfirm>("shop/ShopItemBuyConfirm");
		shop.shopBankBuyConfirm = SeConfirm<ShopBankBuyConfirm>("shop/ShopBankBuyConfirm");
		shop.luckOfMoneyGameObject = SeLuckOfMoney();
		// The first purchase bonus is a direct child of Popups rather than a prefab, starts
		// inactive and is stored on the controller.
		FirstPurchaseBonusController bonus = Add<FirstPurchaseBonusController>("FirstPurchaseBonus", popups);
		Button("Close", bonus.transform, bonus.gameObject, "OnClose");
		bonus.gameObject.SetActive(false);
		shop.firstPurchaseBonusObject = bonus.gameObject;
	}

	static void BuildEquip() {
		Transform popups = SeScreen(out TopBarLogic top);
		EquipManagerLogic equip = Add<EquipManagerLogic>("EquipManagerLogic", popups.parent);
		equip.topBar = top;
		equip.camera = popups;
		equip.slotFrames = Node("Slots", popups.parent).transform;
		// The frame count follows the player's item slot count: with the 7 named frames and, say,
		// 3 item slots, the loop makes 10 frames, the last three named itemSlot0 to itemSlot2.
		int itemSlots = GameSetting.GetInstance().playerConfiguration.itemSlots.Length;
		string[] names = { "mainWeaponSlot", "secondWeaponSlot", "grenadeSlot", "bulletProofSlot", "gloveSlot", "goldenClipSlot", "goldenBulletSlot" };
		for (int i = 0; i < names.Length + itemSlots; i++) {
			EquipItemFrame frame = Add<EquipItemFrame>(i < names.Length ? names[i] : "itemSlot" + (i - names.Length), equip.slotFrames);
			frame.manager = equip;
			Add<UISprite>("icon", frame.transform);
			// Every frame gets an icon, a num controller passed through Fill and a lock node;
			// manager is the only field set on the frame itself.
			Fill(Add<EuiqpItemNumController>("num", frame.transform));
			Node("lock", frame.transform);
		}
		equip.forceSign = Add<UISprite>("ForceSign", popups.parent).transform;
		// The grid sits in its own panel, and FixEquipTablePanel goes on that panel, reached as
		// the grid's parent.
		equip.grid = Add<UIGrid>("Grid", Add<UIPanel>("Panel", popups.parent).transform);
		equip.grid.transform.parent.gameObject.AddComponent<FixEquipTablePanel>().fixedWidth = 16;
		equip.grid.arrangement = UIGrid.Arrangement.Vertical;
		equip.grid.cellHeight = 100;
		equip.weaponCell = SePrefab<EquipTableWeaponCell>("Equip/EquipTableWeaponCell", c => {
			c.rightBtn = Button("rightBtn", c.transform, c.gameObject, "OnEquipOrBuy");
			c.compareBtn = Button("compareBtn", c.transform, c.gameObject, "OnShowCompare");
			Button("weaponView", c.transform, c.gameObject, "OnIntoWeaponView");
		}).transform;
		equip.itemCell = SePrefab<EquipTableItemCell>("Equip/EquipTableItemCell", c => {
			c.equipBtnObject = Button("equipBtn", c.transform, c.gameObject, "OnEquip");
			Add<UISprite>("sprite", c.equipBtnObject.transform);
			Button("buyBtn", c.transform, c.gameObject, "OnBuy");
		}).transform;
		equip.characterCell = SePrefab<EquipCharacterCell>("Equip/EquipCharacterCell", c => {
			GameObject btn = Button("btn", c.transform, c.gameObject, "OnBuyOrEquip");
			btn.AddComponent<UIButtonPressState>();
			c.btnSprite = Add<UISprite>("btnSprite", btn.transform);
		}).transform;
		// BuyConfirm names OnBuy in place of the default OnConfirm, while WeaponCompare passes
		// null, so it gets no confirm button.
		equip.buyConfirm = SeConfirm<BuyConfirmLogic>("Equip/BuyConfirm", "OnBuy");
		equip.weaponCompare = SeConfirm<EquipWeaponCompareManager>("Equip/WeaponCompare", null);
		equip.shopCharacterBuyConfirm = SeConfirm<ShopCharacterBuyConfirm>("Equip/ShopCharacterBuyConfirm");
		equip.shopItemBuyConfirm = SeConfirm<ShopItemBuyConfirm>("Equip/ShopItemBuyConfirm");
		equip.luckOfMoneyGameObject = SeLuckOfMoney();
	}

	static void BuildWeapon() {
		Transform popups = SeScreen(out TopBarLogic top);
		WeaponManagerLogic weapon = Add<WeaponManagerLogic>("WeaponManagerLogic", popups.parent);
		weapon.topBar = top;
		weapon.camera = popups;
		weapon.buyBtn = Button("buyBtn", weapon.transform, weapon.gameObject, "OnBuy");
		weapon.ammoBtn = Button("ammoBtn", weapon.transform, weapon.gameObject, "OnBuyAmmo");
		weapon.equipBtn = Button("equipBtn", weapon.transform, weapon.gameObject, "OnEquip");
		Button("Next", weapon.transform, weapon.gameObject, "OnNext");
		Button("Previous", weapon.transform, weapon.gameObject, "OnPrevious");
		weapon.unlockRightSlot = Node("UnlockRightSlot", popups);
		Button("Confirm", weapon.unlockRightSlot.transform, weapon.gameObject, "OnUnlockRightWeaponSlot");
		Button("Close", weapon.unlockRightSlot.transform, weapon.gameObject, "OnCloseUnlockRightWeaponSlot");
		weapon.unlockRightSlotPriceLabel = Add<UILabel>("price", weapon.unlockRightSlot.transform);
		weapon.unlockRightSlot.SetActive(false);
		// Fill(weapon) comes before the highlight lines, which read weapon.damageProgress with its
		// bar and nextLevelBar.
		Fill(weapon);
		FixProgressBarHighlight high = Add<FixProgressBarHighlight>("Highlight", weapon.damageProgress.transform);
		high.archor = weapon.damageProgress.bar;
		high.delta = 4;
		Add<UILabel>("NextLevelDamage", weapon.damageProgress.nextLevelBar).gameObject.AddComponent<NextLevelDamageShake>();
		// A hidden holder per weapon, named after it; the screen shows the current weapon's, which
		// loads its model (weapon/<name>) the first time.
		weapon.models = Node("Models", weapon.transform).transform;
		// Each weapon in GameSetting's list gets a model prefab registered at weapon/<name>
		// through a builder delegate, plus a holder of the same name under Models. Since C# 5 the
		// foreach variable is fresh on each pass, so each delegate builds with its own weapon's
		// name.
		foreach (UserWeapon w in GameSetting.GetInstance().weapons) {
			Prefab("weapon/" + w.name, () => {
				Renderer body = Add<Renderer>(w.name, null);
				body.sharedMaterial = new Material(Shader.Find("Mobile/Diffuse"));
				return body.gameObject;
			});
			GameObject holder = Node(w.name, weapon.models, false);
			holder.AddComponent<WeaponUIBlink>();
			holder.AddComponent<AsyncLoadWeapon>();
		}
		weapon.chooseEquipIndex = SePrefab<ChooseEquipIndexController>("weapon/ChooseEquipIndex", c => {
			Button("Left", c.transform, c.gameObject, "OnSelectLeft");
			Button("Right", c.transform, c.gameObject, "OnSelectRight");
			Button("Close", c.transform, c.gameObject, "OnClose");
		}).transform;
		weapon.luckOfMoneyGameObject = SeLuckOfMoney();
	}

	static void BuildSpinner() {
		Transform popups = SeScreen(out TopBarLogic top);
		SpinnerManager spinner = Add<SpinnerManager>("SpinnerManager", popups.parent);
		spinner.topBar = top;
		spinner.camera = popups;
		// UIInputSwitch goes on the camera object and is pointed at the UICamera that SeScreen
		// added there.
		spinner.uicamera = popups.parent.gameObject.AddComponent<UIInputSwitch>();
		spinner.uicamera.uiCamera = popups.parent.GetComponent<UICamera>();
		// Nine slots, Slot0 to Slot8, each filled before it is stored.
		spinner.slots = new SpinnerSlot[9];
		for (int i = 0; i < spinner.slots.Length; i++) {
			spinner.slots[i] = Fill(Add<SpinnerSlot>("Slot" + i, spinner.transform));
		}
		Button("GetAll", spinner.transform, spinner.gameObject, "OnGetAll");
		Fill(spinner);
		spinner.oneKeyAllPopup = SePrefab<OneKeyAllPopupViewController>("Spinner/OneKeyAllPopup", c => {
			c.p1 = Add<UIGridMid>("p1", c.transform).transform;
			c.p2 = Add<UIGridMid>("p2", c.transform).transform;
			c.itemsObject = new GameObject[9];
			for (int i = 0; i < c.itemsObject.Length; i++) {
				// Of the popup's nine slots, Slot0 to Slot4 go under p1 and Slot5 to Slot8 under
				// p2.
				c.itemsObject[i] = Fill(Add<SpinnerSlot>("Slot" + i, i < 5 ? c.p1 : c.p2)).gameObject;
			}
			ConfirmAndClose(c);
		}).transform;
		spinner.luckOfMoneyGameObject = SeLuckOfMoney();
	}

	static void BuildChrisWeapon() {
		Transform popups = SeScreen(out TopBarLogic top);
		ChrisShopViewController chris = Add<ChrisShopViewController>("ChrisShopViewController", popups.parent);
		chris.topBar = top;
		Fill(chris);
		// The boxes and the gift weapon popup wait closed under Popups.
		ChrisGiftBoxViewController gift = SeBox<ChrisGiftBoxViewController>("ChrisGiftBox", popups);
		// The gift and item boxes link back to the Christmas screen, but the score box gets no
		// such link; each box gets one inactive Item row.
		gift.chrisShopViewController = chris;
		gift.itemObject = SeBoxItem(gift.transform);
		ChrisItemBoxViewController item = SeBox<ChrisItemBoxViewController>("ChrisItemBox", popups);
		item.chrisShopViewController = chris;
		item.itemObject = SeBoxItem(item.transform);
		ChrisScoreGiftBoxViewController1 score = SeBox<ChrisScoreGiftBoxViewController1>("ChrisScoreGiftBox", popups);
		score.itemObject = SeBoxItem(score.transform);
		ChrisShopGiftWeapon weapon = SeBox<ChrisShopGiftWeapon>("ChrisShopGiftWeapon", popups);
		Button("Buy", weapon.transform, weapon.gameObject, "OnBuy");
		Fill(weapon);
	}

	// UI root, camera, top bar with a back button, and the Popups parent (under the camera).
	static Transform SeScreen(out TopBarLogic top) {
		// The UI root is a parentless node; the camera under it carries the UICamera that
		// BuildSpinner later looks up through popups.parent.
		GameObject root = Node("UI Root", null);
		root.AddComponent<UIRoot>();
		GameObject camera = Node("Camera", root.transform);
		camera.AddComponent<UICamera>();
		top = Add<TopBarLogic>("Top", camera.transform);
		top.backBtn = Button("Back", top.transform, top.gameObject, "OnBack");
		// Fill runs after the back button exists, and the top bar's loading object then starts
		// inactive.
		Fill(top).loadingObject.SetActive(false);
		Transform popups = Node("Popups", camera.transform).transform;
		// Popups is the top bar's only popup parent, and its transform is what every builder gets
		// back.
		top.popupParents = new[] { popups };
		return popups;
	}

	// A popup prefab with its confirm (unless null) and close buttons; the object it reports to is
	// set when it opens.
	static Transform SeConfirm<T>(string path, string confirm = "OnConfirm") where T : MonoBehaviour {
		// The confirm name defaults to OnConfirm and is passed to ConfirmAndClose along with the
		// prefab's component.
		return SePrefab<T>(path, c => ConfirmAndClose(c, confirm)).transform;
	}

	static GameObject SeLuckOfMoney() {
		return SeConfirm<LuckOfMoneyController>("ShopEquip/LuckOfMoney").gameObject;
	}

	static T SeBox<T>(string name, Transform popups) where T : MonoBehaviour {
		// The box becomes a child of popups, gets a close button sending OnClose and starts
		// inactive.
		T box = Add<T>(name, popups);
		Button("Close", box.transform, box.gameObject, "OnClose");
		box.gameObject.SetActive(false);
		return box;
	}

	// The hidden row a box clones for each thing it shows.
	static GameObject SeBoxItem(Transform box) {
		// The row sits under a new "Items" node inside the box, goes through Fill and starts
		// inactive.
		GameObject item = Fill(Add<ChrisGiftResourceItem>("Item", Node("Items", box).transform)).gameObject;
		item.SetActive(false);
		return item;
	}

	// A prefab with component T on its root, its extra parts, then its widget fields filled.
	static T SePrefab<T>(string path, Action<T> parts) where T : MonoBehaviour {
		// The component's type name becomes the object's name, and the object has no parent. The
		// extra parts come first, so the added buttons already exist when Fill runs; the object is
		// registered under path last.
		T c = Add<T>(typeof(T).Name, null);
		parts(c);
		Fill(c);
		Host.RegisterPrefab(path, c.gameObject);
		return c;
	}
}
