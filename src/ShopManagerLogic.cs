/*
 * Runs the shop screen, whose three tabs (characters, items, bank) share one UIGrid that
 * updateTable empties and refills for currentForce. Each cell gets this object as shopManagerLogic
 * and calls back OnBuyCharacter, OnBuyItems or OnBuyBank, which open a confirm popup under camera
 * with this gameObject as its updateGameObject. A popup then messages back UpdateDataInTable,
 * which refreshes the existing cells and the top bar, or ShowLuckOfMoney, which opens a notice.
 * OnLevelWasLoaded can preselect the bank tab and request a scroll to the chest row for the next
 * rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopManagerLogic : MonoBehaviour {
	
	public TopBarLogic topBar;
		
	public GameObject cnNote;
	
	public UIGrid grid;
	public Transform characterCell;
	public Transform itemCell;
	public Transform bankCell;

	public UIPanel panel;
	
	public enum Force{CHARACTOR,ITEMS,BAMK};
	
	/// <summary>
	/// Selects which list updateTable builds and which cell type UpdateDataInTable refreshes; the
	/// tab handlers only rebuild when it changes.
	/// </summary>
	public Force currentForce = Force.CHARACTOR;
	
	/// <summary>
	/// Filled once in Start. characterList holds bulletProofs, then gloves, then goldenClip and
	/// goldenBullet in that order; itemList holds the seven consumables.
	/// </summary>
	private WeaponConfiguration.ShopItem[] characterList;
	private WeaponConfiguration.ShopItem[] itemList;
	private WeaponConfiguration.Payment[] payments;
	
	public Transform shopCharacterBuyConfirm;
	public Transform shopItemBuyConfirm;
	public Transform shopBankBuyConfirm;
	
	public Transform camera;
	public UISprite characterBtnSprite;
    public UISprite itemsBtnSprite; 
    public UISprite bankBtnSprite;
	
	//提示现金将被转存
	public GameObject luckOfMoneyGameObject;
	
	public GameObject firstPurchaseBonusObject;
	
	//宝箱开钱后是否需要弹跳到现金处
	private bool needToJumpCash = false;
	
	// Use this for initialization
	void Start () {
		// One ArrayList is reused for both lists, so the Clear after each ToArray keeps the
		// character entries out of itemList.
		ArrayList characters = new ArrayList();
		characters.AddRange(GameSetting.GetInstance().weaponConfiguration.bulletProofs);
		characters.AddRange(GameSetting.GetInstance().weaponConfiguration.gloves);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.goldenClip);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.goldenBullet);
		characterList = (WeaponConfiguration.ShopItem[])characters.ToArray(typeof(WeaponConfiguration.ShopItem));
		characters.Clear();
		
		characters.Add(GameSetting.GetInstance().weaponConfiguration.normalGrenade);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.highGrenade);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.burnGrenade);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.healthRecover);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.timeFreeze);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.headLargen);
		characters.Add(GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget);
		itemList = (WeaponConfiguration.ShopItem[])characters.ToArray(typeof(WeaponConfiguration.ShopItem));
		characters.Clear();
		
		payments = GameSetting.GetInstance().weaponConfiguration.payments;
		//儿童模式，移除imei的支付
		if(GameSetting.GetInstance().IMSI=="EGAME"){
			List<WeaponConfiguration.Payment> p = new List<WeaponConfiguration.Payment>(payments);
			p.Remove(payments[4]);
			p.Remove(payments[9]);
			payments = p.ToArray();
		}
		
		//打乱下顺序，以免直接按价格从大到小排序
		List<WeaponConfiguration.Payment> tp = new List<WeaponConfiguration.Payment>(payments);
		// Reverses each half of the array on its own. With 10 payments, half is 5: tp[0..4] become
		// payments[4..0] and tp[5..9] become payments[9..5]. With an odd count such as 9, half is
		// 4, so indices 0..7 are reversed in two blocks of four and the last entry keeps its
		// place.
		for(int i = 0 ;i<payments.Length/2;i++){
			tp[i] = payments[payments.Length/2-i-1];
			tp[i+payments.Length/2] = payments[(payments.Length/2-i-1)+payments.Length/2];
		}
		payments = tp.ToArray();
		
		updateTable();

		Screen.showCursor=true;
		// The bonus panel is only shown to players not flagged isRMBPlayer. It appears for certain
		// while the session flag is set, and that flag is then cleared; after that it appears on a
		// one-in-three chance, since the int Random.Range(1,4) returns 1, 2 or 3.
		if(GameSetting.GetInstance().notShowFirstPurchaseBonusThisSession && !GameSetting.GetInstance().playerConfiguration.isRMBPlayer){
			firstPurchaseBonusObject.SetActive(true);
			GameSetting.GetInstance().notShowFirstPurchaseBonusThisSession = false;
		}else if(!GameSetting.GetInstance().playerConfiguration.isRMBPlayer && Random.Range(1,4)==1){
			firstPurchaseBonusObject.SetActive(true);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateDataInTable(){
		// Cells are refreshed in place and the panel position is left untouched, unlike
		// updateTable. Children without the current tab's cell component, such as cnNote, are
		// skipped by the null checks.
		foreach(Transform t in grid.transform){
			if(currentForce == Force.CHARACTOR){
				ShopCharacterCell c = t.gameObject.GetComponent<ShopCharacterCell>();
				if(c!=null){
					c.updateData();
				}
			}else if(currentForce == Force.ITEMS){
				ShopItemCell c = t.gameObject.GetComponent<ShopItemCell>();
				if(c!=null){
					c.updateData();
				}
			}else if(currentForce == Force.BAMK){
				ShopBankItemCell c = t.gameObject.GetComponent<ShopBankItemCell>();
				if(c!=null){
					c.updateData();
				}
			}
		}
		topBar.SendMessage("updateUserInfo");
	}
	
	private void updateTable(){
		Debug.Log("updateTable:"+currentForce);
		// Walks the children backwards because DestroyImmediate detaches each child at once, which
		// would shift the indices of a forward loop. The child named cnNote is kept so it can be
		// shown again for the bank tab.
		for(int i=grid.transform.GetChildCount()-1;i>=0;i--){
			Transform child = grid.transform.GetChild(i);
			if(child.gameObject.name!="cnNote"){
				DestroyImmediate(child.gameObject);
			}
		}
		if(currentForce==Force.CHARACTOR){
			cnNote.SetActive(false);
			for(int i= 0;i<characterList.Length;i++){
				WeaponConfiguration.ShopItem shopItem = characterList[i];
				Transform cell = Instantiate(characterCell,new Vector3(0,0,0),Quaternion.identity) as Transform;
				cell.parent = grid.transform;
				cell.localScale = new Vector3(1,1,1);
				cell.gameObject.GetComponent<ShopCharacterCell>().item = shopItem;
				cell.gameObject.GetComponent<ShopCharacterCell>().shopManagerLogic = this;
				cell.gameObject.GetComponent<ShopCharacterCell>().updateData();
				
			}
			characterBtnSprite.spriteName="characterForce";
			itemsBtnSprite.spriteName="items";
			bankBtnSprite.spriteName="bank";
		}else if(currentForce==Force.ITEMS){
			cnNote.SetActive(false);
			for(int i= 0;i<itemList.Length;i++){
				WeaponConfiguration.ShopItem shopItem = itemList[i];
				Transform cell = Instantiate(itemCell,new Vector3(0,0,0),Quaternion.identity) as Transform;
				cell.parent = grid.transform;
				cell.localScale = new Vector3(1,1,1);
				cell.gameObject.GetComponent<ShopItemCell>().item = shopItem;
				cell.gameObject.GetComponent<ShopItemCell>().shopManagerLogic = this;
				cell.gameObject.GetComponent<ShopItemCell>().updateData();
				
			}
			characterBtnSprite.spriteName="character";
			itemsBtnSprite.spriteName="itemsForce";
			bankBtnSprite.spriteName="bank";
		}else if(currentForce==Force.BAMK){	
			cnNote.SetActive(false);
			for(int i= 0;i<payments.Length;i++){
				// Only payments with isAvailable get a cell, so the bank grid can hold fewer rows
				// than payments has entries.
				if(payments[i].isAvailable){
					Transform cell = Instantiate(bankCell,new Vector3(0,0,0),Quaternion.identity) as Transform;
					cell.parent = grid.transform;
					cell.localScale = new Vector3(1,1,1);
					cell.gameObject.GetComponent<ShopBankItemCell>().payment = payments[i];
					cell.gameObject.GetComponent<ShopBankItemCell>().shopManagerLogic = this;
					cell.gameObject.GetComponent<ShopBankItemCell>().updateData();
					
				}
				
			}
			characterBtnSprite.spriteName="character";
			itemsBtnSprite.spriteName="items";
			bankBtnSprite.spriteName="bankForce";
		}
		grid.Reposition();
		// A SpringPanel left running would keep moving the panel after the position is set below,
		// so it is turned off first.
		if(panel.gameObject.GetComponent<SpringPanel>()!=null){
			panel.gameObject.GetComponent<SpringPanel>().enabled = false;
		}
		// The clip range and the panel position move by opposite amounts, which scrolls the
		// content while the visible window stays in place. These defaults reset the scroll to the
		// top on every rebuild.
		Vector4 range = panel.clipRange;
		range.y = -30;
		Vector3 posi = panel.transform.localPosition;
		posi.y = 0;
		// Scrolls down five rows for a one-time chest jump, and clearing needToJumpCash makes
		// later rebuilds start at the top. With cellHeight 100, range.y becomes -30-500+5 = -525
		// and posi.y becomes 495; the bank shift below then gives -500 and 470.
		if(needToJumpCash &&currentForce==Force.BAMK){
			range.y = -30 - 5*grid.cellHeight+5;//5是宝箱的index
			posi.y = posi.y+5*grid.cellHeight-5;
			needToJumpCash = false;
		}
		// On the bank tab, cnNote is shown and the content moves a further 25 units.
		if(currentForce==Force.BAMK){
			cnNote.SetActive(true);
			range.y += 25;
			posi.y -= 25;
		}
		panel.clipRange = range;
		panel.transform.localPosition = posi;
	}
	public void OnCharacter(){
		if(currentForce!=Force.CHARACTOR){
			currentForce = Force.CHARACTOR;
			updateTable();
		}
	}
	public void OnItems(){
		if(currentForce!=Force.ITEMS){
			currentForce = Force.ITEMS;
			updateTable();
		}
	}
	public void OnBank(){
		if(currentForce!=Force.BAMK){
			currentForce = Force.BAMK;
			updateTable();
		}
	}
	
	/// <summary>
	/// Each buy handler instantiates its confirm prefab under camera at local z -15 and hands it
	/// the chosen entry and this gameObject, which the popup messages back after the purchase.
	/// </summary>
	public void OnBuyCharacter(WeaponConfiguration.ShopItem item){
		Debug.Log("OnBuyCharacter");
		Transform clone = Instantiate(shopCharacterBuyConfirm,new Vector3(0,0,0),Quaternion.identity) as Transform;
		
		clone.parent = camera;
		clone.localScale = new Vector3(1,1,1);
		clone.localPosition = new Vector3(0,0,-15);
		clone.gameObject.GetComponent<ShopCharacterBuyConfirm>().item = item;
		clone.gameObject.GetComponent<ShopCharacterBuyConfirm>().updateData();
		clone.gameObject.GetComponent<ShopCharacterBuyConfirm>().updateGameObject = gameObject;
	}
	public void OnBuyItems(WeaponConfiguration.ShopItem item){
		Debug.Log("OnBuyItems");
		Transform clone = Instantiate(shopItemBuyConfirm,new Vector3(0,0,0),Quaternion.identity) as Transform;
		
		clone.parent = camera;
		clone.localScale = new Vector3(1,1,1);
		clone.localPosition = new Vector3(0,0,-15);
		clone.gameObject.GetComponent<ShopItemBuyConfirm>().item = item;
		clone.gameObject.GetComponent<ShopItemBuyConfirm>().updateGameObject = gameObject;
		clone.gameObject.GetComponent<ShopItemBuyConfirm>().updateData();
	}
	/// <summary>
	/// Reads the value left in LevelController.transmitObject. Any string starting with "bank"
	/// selects the bank tab, and exactly "bank_cash" also requests the chest scroll. Clearing the
	/// value makes the request apply once, and the choice takes effect when updateTable next runs.
	/// </summary>
	private void OnLevelWasLoaded(){
		object o = LevelController.GetInstance().transmitObject;
		if(o!=null){
			string s = o as string;
			if(s.StartsWith("bank")){
				currentForce = Force.BAMK;
			}
			if(s == "bank_cash"){
				needToJumpCash = true;
				Debug.Log("BANK_CASH");
			}
				
			LevelController.GetInstance().transmitObject = null;
		}
	}
	
	/// <summary>
	/// Opens the notice at local z -13 with the resource r, which ShopItemBuyConfirm sends as the
	/// batch cost when buyItems fails. This gameObject is set as its pushNotificationObject.
	/// </summary>
	public void ShowLuckOfMoney(Resource r){
		GameObject notification = Instantiate(luckOfMoneyGameObject) as GameObject;
		notification.transform.parent = camera;
		notification.transform.localPosition = new Vector3(0,0,-13);
		notification.transform.localScale = new Vector3(1,1,1);
		notification.GetComponent<LuckOfMoneyController>().pushNotificationObject = gameObject;
		notification.GetComponent<LuckOfMoneyController>().resource = r;
		notification.GetComponent<LuckOfMoneyController>().updateData();
	}
	/// <summary>
	/// Goes through OnBank, so nothing is rebuilt when the bank tab is already open.
	/// </summary>
	public void OnPushToBankLuckOfMoney(){
		OnBank();
	}
	public void OnPushToBankLuckOfMoneyCash(){
		// The bank is rebuilt even when its tab is already open, so the rebuild scrolls to the chest.
		needToJumpCash = true;
		currentForce = Force.BAMK;
		updateTable();
	}
	
	public void tryEquipAutomatic(WeaponConfiguration.ShopItem item){
		//自动装备用来设置教程里的初始装备，此处意味教程已经开始。教程中不允许改变武器配置。
		GameSetting.GetInstance().tryEquipCharacter(item);
		topBar.SendMessage("updateUserInfo");
	}
	
	public void OnBuyBank(WeaponConfiguration.Payment payment){
		Transform clone = Instantiate(shopBankBuyConfirm,new Vector3(0,0,0),Quaternion.identity) as Transform;
		clone.parent = camera;
		clone.localScale = new Vector3(1,1,1);
		clone.localPosition = new Vector3(0,0,-15);
		clone.gameObject.GetComponent<ShopBankBuyConfirm>().payment = payment;
		clone.gameObject.GetComponent<ShopBankBuyConfirm>().updateData();
		clone.gameObject.GetComponent<ShopBankBuyConfirm>().updateGameObject = gameObject;
	}
	/// <summary>
	/// Calls topBar directly and leaves the cells as they are, so only the user info is refreshed.
	/// </summary>
	public void OnPaySuccess(){
		topBar.updateUserInfo();
	}
}
