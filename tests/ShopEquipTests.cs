/*
 * Drives the shop, Equip, weapon, Spinner and ChrisWeapon scenes the way a player would. Open sets
 * the save's tutorial state and money, loads the scene through LevelController and finds the
 * controller named after its type. Tests then tap buttons by child path, read grid cells and
 * popups, and check the top bar's gold/cash text. Purchases are checked three ways: the cells'
 * labels, the save in GameSetting, and the save read back after World.Restart. Many tests end with
 * NoErrors, which scans the Host log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The shop, the Equip and weapon screens, the spinner's get-all and the Christmas screen, each
// from its scene as LevelController loads it.
[Collection("World")]
public class ShopEquipTests {
	public ShopEquipTests() {
		World.Reset();
	}

	/// <summary>
	/// A property rather than a field, so after World.Restart it reads the reloaded instance; M24
	/// and AK look their weapons up again on each use in the same way.
	/// </summary>
	static GameSetting GS => GameSetting.GetInstance();
	static WeaponConfiguration WC => GS.weaponConfiguration;
	static UserWeapon M24 => GS.weaponWithId("20001");
	static UserWeapon AK => GS.weaponWithId("20002");

	// A player past the tutorials with this money, in the scene; returns its controller.
	static T Open<T>(string scene, int gold, int cash) where T : Component {
		GS.playerConfiguration.tutorialsState = 49;
		GS.playerConfiguration.resource = new Resource(gold, cash);
		LevelController.GetInstance().loadLevel(scene);
		Host.Step(2);
		// Finds the controller by its type's name, so each scene needs a GameObject named after
		// its controller class.
		return GameObject.Find(typeof(T).Name).GetComponent<T>();
	}

	static Transform Popups => GameObject.Find("Popups").transform;
	/// <summary>
	/// SingleOrDefault returns null when no such popup is open and throws if two are open, so the
	/// short-of-money test counts duplicates with GetComponentsInChildren instead.
	/// </summary>
	static T Popup<T>() => Popups.GetComponentsInChildren<T>().SingleOrDefault();
	/// <summary>
	/// Taps a child found by a path relative to the component, then steps a frame so the handler's
	/// effects show.
	/// </summary>
	static void Tap(Component c, string button) {
		Host.Click(c.transform.Find(button).gameObject);
		Host.Step();
	}
	static T[] Cells<T>(UIGrid grid) => grid.GetComponentsInChildren<T>();
	/// <summary>
	/// Gold and cash as one string, for example 10/500 right after Open(…, 10, 500).
	/// </summary>
	static string Top => GameObject.Find("Top").GetComponent<TopBarLogic>().goldLabel.text + "/" + GameObject.Find("Top").GetComponent<TopBarLogic>().cashLabel.text;
	/// <summary>
	/// Fails on any logged exception and on SendMessage calls that found no receiver.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.Contains("no receiver"));

	[Fact]
	public void Job1_ShopTabsAndBankOnRequest() {
		ShopManagerLogic shop = Open<ShopManagerLogic>("shop", 10, 500);
		// The shop opens on the character tab with 8 cells; Items swaps in 7 cells and the forced
		// tab sprite; Bank lists only the available payments and shows cnNote.
		Assert.Equal(8, Cells<ShopCharacterCell>(shop.grid).Length);
		Tap(shop.transform.parent, "Items");
		Assert.Equal(7, Cells<ShopItemCell>(shop.grid).Length);
		Assert.Equal("itemsForce", shop.itemsBtnSprite.spriteName);
		Tap(shop.transform.parent, "Bank");
		Assert.Equal(WC.payments.Count(p => p.isAvailable), Cells<ShopBankItemCell>(shop.grid).Length);
		Assert.True(shop.cnNote.activeSelf);

		// With transmitObject set to "bank", the shop opens on BAMK and clears transmitObject so a
		// later load is not affected.
		LevelController.GetInstance().transmitObject = "bank";
		shop = Open<ShopManagerLogic>("shop", 10, 500);
		Assert.Equal(ShopManagerLogic.Force.BAMK, shop.currentForce);
		Assert.NotEmpty(Cells<ShopBankItemCell>(shop.grid));
		Assert.Null(LevelController.GetInstance().transmitObject);
		NoErrors();
	}

	[Fact]
	public void Job1_BuyItemsAndCharacterThroughConfirm() {
		ShopManagerLogic shop = Open<ShopManagerLogic>("shop", 10, 20000);
		shop.OnItems();
		ShopItemCell grenades = Cells<ShopItemCell>(shop.grid).First(c => c.item == WC.normalGrenade);
		// The grenade cell shows 3 owned at 1500 cash. One confirmed buy adds 5, taking 3 to 8,
		// and takes cash from 20000 to 18500.
		Assert.Equal("3", grenades.numLabel.text);
		Assert.Equal("1500", grenades.priceLabel.text);
		Tap(grenades, "buyBtn");
		Tap(Popup<ShopItemBuyConfirm>(), "Confirm");
		Assert.Null(Popup<ShopItemBuyConfirm>());
		Assert.Equal("8", grenades.numLabel.text);
		Assert.Equal("10/18500", Top);

		shop.OnCharacter();
		ShopCharacterCell vest = Cells<ShopCharacterCell>(shop.grid).First(c => c.item == WC.bulletProofs[0]);
		// The vest's confirm shows 15000; buying it marks the cell acquired, hides its button and
		// leaves 18500 - 15000 = 3500.
		Tap(vest, "btn");
		Assert.Equal("15000", Popup<ShopCharacterBuyConfirm>().priceLabel.text);
		Tap(Popup<ShopCharacterBuyConfirm>(), "Confirm");
		Assert.True(vest.acquiredSprite.gameObject.activeSelf);
		Assert.False(vest.btn.activeSelf);
		Assert.Equal("10/3500", Top);
		// Bought gear goes on when its slot is empty; all of it is saved.
		Assert.Equal("500001", GS.playerConfiguration.bulletProof.itemId);
		Assert.Equal(8, World.Restart().getPackItemNum("300001"));
		Assert.Equal(3500, GS.playerConfiguration.resource.cash);
		Assert.Equal("500001", GS.playerConfiguration.bulletProof.itemId);
		NoErrors();
	}

	[Fact]
	public void Job1_TooLittleMoneyShowsThePromptAndChangesNothing() {
		ShopManagerLogic shop = Open<ShopManagerLogic>("shop", 10, 500);
		// Each confirm without enough money opens its own LuckOfMoneyController, two in all, and
		// nothing is paid, added or equipped.
		shop.OnBuyCharacter(WC.gloves[1]);
		Tap(Popup<ShopCharacterBuyConfirm>(), "Confirm");
		shop.OnBuyItems(WC.timeFreeze);
		Tap(Popup<ShopItemBuyConfirm>(), "Confirm");
		Assert.Equal(2, Popups.GetComponentsInChildren<LuckOfMoneyController>().Length);
		Assert.Equal("10/500", Top);
		Assert.Null(GS.GetPackItem(WC.gloves[1].id));
		Assert.Equal(0, GS.getPackItemNum(WC.timeFreeze.id));
		Assert.Equal("", GS.playerConfiguration.glove.itemId);
	}

	[Fact]
	public void Job1_BankPaysOnlyOnPaySuccessAndFirstPurchaseBonusOnce() {
		ShopManagerLogic shop = Open<ShopManagerLogic>("shop", 10, 500);
		// First visit of the session shows the first-purchase offer.
		Assert.True(shop.firstPurchaseBonusObject.activeSelf);
		Tap(shop.firstPurchaseBonusObject.GetComponent<FirstPurchaseBonusController>(), "Close");
		// A destroyed UnityEngine.Object compares as false, so this shows Close destroys the offer
		// rather than hiding it.
		Assert.False(shop.firstPurchaseBonusObject);
		shop.OnBank();
		ShopBankItemCell cell = Cells<ShopBankItemCell>(shop.grid).First(c => c.payment.sku == "ft_zas_gold_1");
		Tap(cell, "Buy");
		// Buy only calls PurchasePay with the sku; the money and isRMBPlayer do not change before
		// PaySuccess arrives.
		Assert.Contains("PurchasePay " + cell.payment.sku, ThirdPartUtil.calls);
		Assert.Equal("10/500", Top);
		Assert.False(GS.playerConfiguration.isRMBPlayer);

		GameObject device = GameObject.Find("SomeCallBacks");
		// The payment result arrives as a SendMessage to SomeCallBacks carrying the sku.
		device.SendMessage("PaySuccess", cell.payment.sku);
		// 20 gold, the first-purchase bonus (40 gold, 3 of each item, a glove) and the day's first
		// paid yuan (5000 cash).
		Assert.Equal("70/5500", Top);
		// 6 grenades are the save's starting 3 plus the bonus's 3.
		Assert.Equal(6, GS.getPackItemNum(WC.normalGrenade.id));
		Assert.Equal(1, GS.getPackItemNum(WC.gloves[0].id));
		// A second PaySuccess pays the 20 gold again, taking 70 to 90, but brings no bonus and no
		// more daily cash: 5500 cash and 6 grenades stay.
		device.SendMessage("PaySuccess", cell.payment.sku);
		Assert.Equal("90/5500", Top);
		Assert.Equal(6, GS.getPackItemNum(WC.normalGrenade.id));
		// A paying player is not offered it again.
		for (int i = 0; i < 6; i++) Assert.False(Open<ShopManagerLogic>("shop", 10, 500).firstPurchaseBonusObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Job2_EquipWeaponsFromTheMainSlot() {
		// Adds 20002 to the pack before the scene opens so the AK counts as owned.
		GS.addPackItem(new UserPack.PackItem("20002", 3, 0));
		EquipManagerLogic equip = Open<EquipManagerLogic>("Equip", 10, 500);
		Assert.Equal("mainWeaponSlot", equip.lastForceSlotName);
		EquipTableWeaponCell[] cells = Cells<EquipTableWeaponCell>(equip.grid);
		// The main slot is selected first and lists every weapon in GS.weapons.
		Assert.Equal(GS.weapons.Length, cells.Length);
		// Owned ones first: the equipped M24 without buttons, the AK to equip or compare.
		Assert.Equal(new[] { M24, AK }, cells.Take(2).Select(c => c.weapon));
		Assert.False(cells[0].rightBtn.activeSelf);
		Assert.Equal("equip_btn", cells[1].rightBtnBg.spriteName);
		Assert.True(cells[1].compareBtn.activeSelf);
		Assert.Equal("unlock_btn", cells[5].rightBtnBg.spriteName);
		Assert.Equal("M24", equip.slotFrames.Find("mainWeaponSlot/icon").GetComponent<UISprite>().spriteName);

		Tap(cells[1], "compareBtn");
		EquipWeaponCompareManager compare = Popup<EquipWeaponCompareManager>();
		Assert.Equal(M24, compare.leftWeapon);
		// rdp holds the AK's Rdamage and lap the M24's Racc, so the equipped M24 is the left side
		// of the comparison.
		Assert.Equal(AK.Rdamage, compare.rdp.rate);
		Assert.Equal(M24.Racc, compare.lap.rate);
		Assert.Equal(M24.maxRdamage * 204 + 8, compare.ldg.transform.localScale.x, 3);
		Tap(compare, "Close");

		// Equipping the AK puts it in the main slot, hides its button and changes the slot icon;
		// Restart shows the choice was saved.
		Tap(cells[1], "rightBtn");
		Assert.Equal(AK, GS.mainWeapon);
		Assert.False(cells[1].rightBtn.activeSelf);
		Assert.Equal("AK47_2", equip.slotFrames.Find("mainWeaponSlot/icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("20002", World.Restart().mainWeapon.id);
		NoErrors();
	}

	[Fact]
	public void Job2_ItemSlotsListItemsWithCountsAndEquip() {
		EquipManagerLogic equip = Open<EquipManagerLogic>("Equip", 10, 5000);
		// Clicking a slot frame selects it and refills the grid with that slot's candidates.
		Host.Click(equip.slotFrames.Find("itemSlot1").gameObject);
		Assert.Equal("itemSlot1", equip.lastForceSlotName);
		EquipTableItemCell[] cells = Cells<EquipTableItemCell>(equip.grid);
		Assert.Equal(4, cells.Length);
		Assert.Equal("2", cells.First(c => c.item == WC.healthRecover).numLabel.text);
		// itemSlot0 shows 2, matching the healthRecover cell. Empty itemSlot1 hides its number
		// until timeFreeze goes in, and then it shows that item's count of 0.
		Assert.Equal("2", equip.slotFrames.Find("itemSlot0/num").GetComponent<EuiqpItemNumController>().label.text);
		Assert.False(equip.slotFrames.Find("itemSlot1/num").gameObject.activeSelf);

		EquipTableItemCell freeze = cells.First(c => c.item == WC.timeFreeze);
		Tap(freeze, "equipBtn");
		Assert.Equal("300005", GS.playerConfiguration.itemSlots[1].itemId);
		Assert.False(freeze.equipBtnObject.activeSelf);
		Assert.Equal("0", equip.slotFrames.Find("itemSlot1/num").GetComponent<EuiqpItemNumController>().label.text);
		// An item moved to another slot leaves its old one.
		Host.Click(equip.slotFrames.Find("itemSlot0").gameObject);
		Tap(Cells<EquipTableItemCell>(equip.grid).First(c => c.item == WC.timeFreeze), "equipBtn");
		Assert.Equal(new[] { "300005", "" }, GS.playerConfiguration.itemSlots.Take(2).Select(s => s.itemId));

		Host.Click(equip.slotFrames.Find("grenadeSlot").gameObject);
		cells = Cells<EquipTableItemCell>(equip.grid);
		// The grenade slot lists exactly these three grenades, in this order.
		Assert.Equal(new WeaponConfiguration.ShopItem[] { WC.normalGrenade, WC.highGrenade, WC.burnGrenade }, cells.Select(c => c.item));
		// Buying highGrenade adds 5 and takes 5000 to 1000, so it costs 4000; equipping it
		// survives Restart.
		Tap(cells[1], "buyBtn");
		Tap(Popup<ShopItemBuyConfirm>(), "Confirm");
		Tap(cells[1], "equipBtn");
		Assert.Equal("300002", World.Restart().playerConfiguration.grenade.itemId);
		Assert.Equal(5, GS.getPackItemNum("300002"));
		Assert.Equal(1000, GS.playerConfiguration.resource.cash);
		NoErrors();
	}

	[Fact]
	public void Job2_LockedSlotUnlocksForItsPrice() {
		EquipManagerLogic equip = Open<EquipManagerLogic>("Equip", 10, 500);
		GameObject slot = equip.slotFrames.Find("itemSlot2").gameObject;
		// With 10 gold, clicking the locked slot keeps the main slot selected and opens the money
		// prompt instead.
		Assert.True(slot.transform.Find("lock").gameObject.activeSelf);
		Host.Click(slot);
		Assert.Equal("mainWeaponSlot", equip.lastForceSlotName);
		Assert.NotNull(Popup<LuckOfMoneyController>());
		Assert.Equal(0, GS.playerConfiguration.itemSlots[2].unlockState);

		// With 30 gold the unlock takes 20, leaving 10; it selects the slot and hides the lock,
		// and unlockState 1 survives Restart.
		GS.playerConfiguration.resource = new Resource(30, 500);
		Host.Click(slot);
		Assert.Equal("itemSlot2", equip.lastForceSlotName);
		Assert.False(slot.transform.Find("lock").gameObject.activeSelf);
		Assert.Equal("10/500", Top);
		Assert.Equal(1, World.Restart().playerConfiguration.itemSlots[2].unlockState);
	}

	[Fact]
	public void Job2_CharactersBuyAndEquip() {
		// Puts gloves[2] in the pack first, so its cell shows equip_btn while gloves[1] shows
		// buy_btn.
		GS.addPackItem(new UserPack.PackItem(WC.gloves[2].id, 1, 0));
		EquipManagerLogic equip = Open<EquipManagerLogic>("Equip", 100, 500);
		Host.Click(equip.slotFrames.Find("gloveSlot").gameObject);
		EquipCharacterCell[] gloves = Cells<EquipCharacterCell>(equip.grid);
		Assert.Equal(3, gloves.Length);
		Assert.Equal("buy_btn", gloves[1].btnSprite.spriteName);
		Assert.Equal("equip_btn", gloves[2].btnSprite.spriteName);
		// The button's pressed look follows buy or equip.
		GameObject btn = gloves[2].btnSprite.transform.parent.gameObject;
		// Pressing the button switches its sprite to the _force form of its current name.
		Host.Press(btn, true);
		Assert.Equal("equip_btn_force", gloves[2].btnSprite.spriteName);
		Host.Press(btn, false);

		// gloves[1] costs 60 gold (100 to 40). A bought glove is equipped at once and marked, and
		// equipping gloves[2] moves the mark.
		Tap(gloves[1], "btn");
		Tap(Popup<ShopCharacterBuyConfirm>(), "Confirm");
		Assert.Equal("40/500", Top);
		Assert.Equal(WC.gloves[1].id, GS.playerConfiguration.glove.itemId);
		Assert.True(gloves[1].equipedSign.gameObject.activeSelf);
		Tap(gloves[2], "btn");
		Assert.Equal(WC.gloves[2].id, GS.playerConfiguration.glove.itemId);
		Assert.False(gloves[1].equipedSign.gameObject.activeSelf);
		Assert.Equal("glove3", equip.slotFrames.Find("gloveSlot/icon").GetComponent<UISprite>().spriteName);

		// The third vest costs more than the 40 gold left, so the prompt opens, no vest is saved
		// and the glove choice is kept.
		Host.Click(equip.slotFrames.Find("bulletProofSlot").gameObject);
		Tap(Cells<EquipCharacterCell>(equip.grid)[2], "btn");
		Tap(Popup<ShopCharacterBuyConfirm>(), "Confirm");
		Assert.NotNull(Popup<LuckOfMoneyController>());
		Assert.Equal("", World.Restart().playerConfiguration.bulletProof.itemId);
		Assert.Equal(WC.gloves[2].id, GS.playerConfiguration.glove.itemId);
		NoErrors();
	}

	[Fact]
	public void Job3_BuyConfirmBuysAndUpgradesAWeapon() {
		EquipManagerLogic equip = Open<EquipManagerLogic>("Equip", 10, 30000);
		GS.playerConfiguration.experience = 300; // level 3: the AK is for sale
		// Rebuilds the grid after the level change.
		equip.UpdateDataInTable();
		EquipTableWeaponCell ak = Cells<EquipTableWeaponCell>(equip.grid).First(c => c.weapon == AK);
		Assert.Equal("buy_btn", ak.rightBtnBg.spriteName);
		Tap(ak, "rightBtn");
		BuyConfirmLogic confirm = Popup<BuyConfirmLogic>();
		// The AK costs 8000 cash, and the stars shown equal its maxLevel.
		Assert.Equal("8000", confirm.price.text);
		Assert.Equal("cash", confirm.priceSprite.spriteName);
		Assert.Equal(AK.Rdamage, confirm.damageProgress.rate);
		Assert.Equal(AK.maxRammo * 204 + 12, confirm.clipProgressBg.transform.localScale.x, 3);
		Assert.Equal(AK.maxLevel, confirm.star.stars.Count(s => s.gameObject.activeSelf));
		Tap(confirm, "Confirm");
		Assert.True(AK.hasWeapon());
		Assert.Equal("equip_btn", ak.rightBtnBg.spriteName);
		// 30000 - 8000 leaves 22000.
		Assert.Equal("10/22000", Top);

		// Upgrading: level 1 costs twice the base price and has the table's level 1 stats.
		float damage = AK.Rdamage;
		equip.showBuyConfirm(AK);
		Assert.Equal("16000", Popup<BuyConfirmLogic>().price.text);
		Tap(Popup<BuyConfirmLogic>(), "Confirm");
		Assert.Equal(1, AK.level);
		// After the upgrade, Rdamage equals the WeaponTableData row for 20002 at level 1, and the
		// first star lights.
		Assert.Equal(new WeaponTableData().rows.First(r => r.id == "20002" && r.level == 1).Rdamage, AK.Rdamage);
		Assert.True(AK.Rdamage > damage);
		Assert.Equal("star", ak.weaponStarController.stars[0].spriteName);
		// The next upgrade costs more than the 22000 - 16000 = 6000 left: the prompt opens and
		// level 1 stays saved.
		equip.showBuyConfirm(AK);
		Tap(Popup<BuyConfirmLogic>(), "Confirm");
		Assert.Equal(1, World.Restart().weaponWithId("20002").level);
		Assert.NotNull(Popup<LuckOfMoneyController>());
		NoErrors();
	}

	[Fact]
	public void Job3_WeaponScreenAmmoAndSlots() {
		// The weapon screen takes its weapon from transmitObject and clears it.
		LevelController.GetInstance().transmitObject = M24;
		WeaponManagerLogic screen = Open<WeaponManagerLogic>("weapon", 10, 6000);
		Assert.Same(M24, screen.weapon);
		Assert.Null(LevelController.GetInstance().transmitObject);
		// The M24 has 5 ammo; ammoBtn adds 5 for 250 cash, taking 6000 to 5750.
		Assert.Equal("5", screen.ammoLabel.text);
		Tap(screen, "ammoBtn");
		Assert.Equal("10", screen.ammoLabel.text);
		Assert.Equal("10/5750", Top);
		Assert.Equal(M24.NextLevelRdamage, screen.damageProgress.nextLevelRate);

		// Next moves to the AK, which is not owned: no equip button, and buyBtn with 10 gold opens
		// the prompt.
		Tap(screen, "Next");
		Assert.Same(AK, screen.weapon);
		Assert.False(screen.equipBtn.activeSelf);
		Tap(screen, "buyBtn"); // locked: the unlock price is 30 gold
		Assert.NotNull(Popup<LuckOfMoneyController>());
		Assert.False(AK.hasWeapon());
		// Removes the prompt and adds the AK to the pack, then updateWeaponData(false) refreshes
		// the screen for an owned AK.
		Object.Destroy(Popup<LuckOfMoneyController>().gameObject);
		GS.addPackItem(new UserPack.PackItem("20002", 3, 0));
		screen.updateWeaponData(false);

		// The locked right slot asks for its price first; then the weapon goes in it.
		Tap(screen, "equipBtn");
		Assert.Equal("lockWeapon", Popup<ChooseEquipIndexController>().rightSprite.spriteName);
		Tap(Popup<ChooseEquipIndexController>(), "Right");
		Assert.Null(Popup<ChooseEquipIndexController>());
		// Choosing Right on a locked slot opens unlockRightSlot priced at 5000; confirming takes
		// 5750 to 750 and puts the AK in the right slot.
		Assert.True(screen.unlockRightSlot.activeSelf);
		Assert.Equal("5000", screen.unlockRightSlotPriceLabel.text);
		Tap(screen.unlockRightSlot.transform, "Confirm");
		Assert.Equal(1, GS.playerConfiguration.rightWeapon.unlockState);
		Assert.Same(AK, GS.secondWeapon);
		Assert.Same(M24, GS.mainWeapon);
		Assert.Equal("10/750", Top);

		// Left with the right slot's weapon swaps the two.
		Tap(screen, "equipBtn");
		Tap(Popup<ChooseEquipIndexController>(), "Left");
		Assert.Same(AK, GS.mainWeapon);
		Assert.Same(M24, GS.secondWeapon);
		// After the swap the chooser stays open and its right image shows the M24.
		Assert.Equal("M24", Popup<ChooseEquipIndexController>().rightSprite.spriteName);
		Assert.Equal("20001", World.Restart().secondWeapon.id);
		NoErrors();
	}

	[Fact]
	public void Job3_RightSlotShortOfMoneyShowsThePrompt() {
		// With 500 cash the 5000 unlock fails: the prompt opens, the slot stays locked and no
		// second weapon is set.
		WeaponManagerLogic screen = Open<WeaponManagerLogic>("weapon", 10, 500);
		screen.OnEquip();
		Host.Step();
		Tap(Popup<ChooseEquipIndexController>(), "Right");
		Tap(screen.unlockRightSlot.transform, "Confirm");
		Assert.NotNull(Popup<LuckOfMoneyController>());
		Assert.Equal(0, GS.playerConfiguration.rightWeapon.unlockState);
		Assert.Null(GS.secondWeapon);
	}

	[Fact]
	public void Job4_SpinnerGetAllGrantsWhatIsLeft() {
		SpinnerManager spinner = Open<SpinnerManager>("Spinner", 100, 500);
		// The save holds a wheel of 9 prizes; marking the gold and grenade prizes as received
		// leaves 7.
		var items = GS.playerConfiguration.spinnerItemList.Cast<SpinnerManager.SpinnerItem>().ToArray();
		Assert.Equal(9, items.Length);
		foreach (var item in items.Where(i => i.id == "gold" || i.id == WC.normalGrenade.id)) item.hasReceived = true;
		spinner.updateData();
		spinner.updateSpinInfo();
		// Get-all costs 5 gold per prize left: 7 * 5 = 35 here and 9 * 5 = 45 for a full wheel.
		Assert.Equal("35", spinner.getAllPriceLabel.text);
		Assert.Equal(7, spinner.slots.Count(s => s.gameObject.activeSelf));

		Tap(spinner, "GetAll");
		OneKeyAllPopupViewController popup = Popup<OneKeyAllPopupViewController>();
		Assert.Equal(35, popup.gold);
		Assert.Equal(7, popup.itemsObject.Count(o => o.activeSelf));
		Assert.DoesNotContain(popup.itemsObject.Where(o => o.activeSelf), o => o.GetComponent<SpinnerSlot>().sprite.spriteName == "normalGrenade");
		Tap(popup, "Confirm");
		Assert.Null(Popup<OneKeyAllPopupViewController>());
		// 100 - 35 leaves 65 gold. Cash rises by 4000 and healthRecover by 2 from the remaining
		// prizes, while grenades stay at 3 because their prize was already received.
		Assert.Equal("65/4500", Top);
		Assert.Equal(3, GS.getPackItemNum(WC.normalGrenade.id));
		Assert.Equal(4, GS.getPackItemNum(WC.healthRecover.id));
		// A new wheel, every prize on it again.
		Assert.Equal("45", spinner.getAllPriceLabel.text);
		Assert.Equal(9, spinner.slots.Count(s => s.gameObject.activeSelf));
		Assert.Equal(65, World.Restart().playerConfiguration.resource.gold);
		Assert.Equal(1, GS.getPackItemNum(WC.timeFreeze.id));
		NoErrors();
	}

	[Fact]
	public void Job4_SpinnerGetAllShortOfGoldGivesInputBack() {
		SpinnerManager spinner = Open<SpinnerManager>("Spinner", 10, 500);
		// Touch, mouse and back navigation are switched off first, so the test can check that the
		// failed buy turns them back on.
		UICamera camera = spinner.uicamera.uiCamera;
		camera.useTouch = camera.useMouse = false;
		spinner.topBar.goBack = false;
		spinner.OnGetAll();
		Tap(Popup<OneKeyAllPopupViewController>(), "Confirm");
		Assert.NotNull(Popup<LuckOfMoneyController>());
		Assert.True(camera.useTouch && camera.useMouse && spinner.topBar.goBack);
		Assert.Equal("10/500", Top);
		Assert.Equal(3, GS.getPackItemNum(WC.normalGrenade.id));
		// Nothing is taken or granted, and the wheel keeps all 9 prizes.
		Assert.Equal(9, spinner.slots.Count(s => s.gameObject.activeSelf));
	}

	[Fact]
	public void Job5_ChristmasBoxesAndGiftWeapon() {
		ChrisShopViewController chris = Open<ChrisShopViewController>("ChrisWeapon", 10, 500);
		Assert.Equal("0", chris.treeLabel.text);
		ChrisGiftBoxViewController gift = Popups.Find("ChrisGiftBox").GetComponent<ChrisGiftBoxViewController>();
		gift.gameObject.SetActive(true);
		gift.showGift(new ChrisResource(1, 0, 2, 1));
		var rows = gift.GetComponentsInChildren<ChrisGiftResourceItem>();
		// Rows follow the order hat, gingerbread, tree and skip snow at 0.
		Assert.Equal(new[] { "hat *1", "gingerbread *1", "tree *2" }, rows.Select(r => r.sprite.spriteName + " " + r.num.text));
		Tap(gift, "Close");
		Assert.False(gift);
		// After Close the box is destroyed, the shop labels show the added tree and hat, and
		// Restart finds them saved.
		Assert.Equal("2", chris.treeLabel.text);
		Assert.Equal("1", chris.hatLabel.text);
		Assert.Equal(2, World.Restart().playerConfiguration.chrisResource.tree);

		ChrisItemBoxViewController box = Popups.Find("ChrisItemBox").GetComponent<ChrisItemBoxViewController>();
		box.gameObject.SetActive(true);
		box.showItem(WC.healthRecover, 3);
		box.showItem(WC.timeFreeze, 1);
		rows = box.GetComponentsInChildren<ChrisGiftResourceItem>();
		Assert.Equal(new[] { "healthRecover", "timeFreeze" }, rows.Select(r => r.sprite.spriteName));
		// An item box row shows *count for 3 and hides the number for 1.
		Assert.Equal("*3", rows[0].num.text);
		Assert.False(rows[1].num.gameObject.activeSelf);

		ChrisShopGiftWeapon weapon = Popups.Find("ChrisShopGiftWeapon").GetComponent<ChrisShopGiftWeapon>();
		weapon.gameObject.SetActive(true);
		weapon.setWeaponInfo(AK);
		Assert.Equal("AK-47", weapon.name.text);
		Assert.Equal("30", weapon.price.text);
		Assert.Equal("gold", weapon.priceSprite.spriteName);
		Assert.Equal(AK.Racc, weapon.accProgress.rate);
		Assert.Equal(AK.Rdamage, weapon.damageProgress.rate);
		Assert.Equal(AK.maxRacc * 204 + 12, weapon.accProgressBg.transform.localScale.x, 3);
		Assert.Equal(AK.maxLevel, weapon.star.stars.Count(s => s.gameObject.activeSelf));
		// After Buy and five steps, the ChrisShopViewController found again holds the AK as
		// giftWeapon and transmitObject is cleared.
		Tap(weapon, "Buy");
		Host.Step(5);
		chris = GameObject.Find("ChrisShopViewController").GetComponent<ChrisShopViewController>();
		Assert.Same(AK, chris.giftWeapon);
		Assert.Equal("AK-47", chris.giftWeaponLabel.text);
		Assert.Null(LevelController.GetInstance().transmitObject);
		NoErrors();
	}

	[Fact]
	public void Job5_ScoreGiftBoxAddsOnClose() {
		Open<ChrisShopViewController>("ChrisWeapon", 10, 500);
		var box = Popups.Find("ChrisScoreGiftBox").GetComponent<ChrisScoreGiftBoxViewController1>();
		box.gameObject.SetActive(true);
		box.showGift(new ChrisResource(0, 3, 0, 0));
		Assert.Equal("*3", box.GetComponentsInChildren<ChrisGiftResourceItem>().Single().num.text);
		// Snow is added only on OnClose, not when the box shows.
		Assert.Equal(0, GS.playerConfiguration.chrisResource.snow);
		box.OnClose();
		Assert.Equal(3, World.Restart().playerConfiguration.chrisResource.snow);
	}

	[Fact]
	public void CalcExpressionPlacesByScreenWidth() {
		UICalcExpression e = new GameObject("e").AddComponent<UICalcExpression>();
		e.positionXExpression = "w-197";
		e.buildStack();
		e.CalcValues();
		// At the default width, w-197 gives 603, so w is 800. After SetScreen(1000, 500), the step
		// recomputes the second expression: (1000 - 40) / 2 * -1 + 500 = -480 + 500 = 20.
		Assert.Equal(603, e.transform.localPosition.x, 3);
		e.positionXExpression = "(w - 40) / 2 * -1 + h";
		e.buildStack();
		Host.SetScreen(1000, 500);
		Host.Step();
		Assert.Equal(20, e.transform.localPosition.x, 3);
	}
}
