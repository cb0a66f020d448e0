/*
 * Displays one equipment item and routes its button to EquipManagerLogic. updateData chooses buy
 * or equip from whether the pack holds the item's id. For the BulletProof, Glove, GoldenClip and
 * GoldenBullet types, it swaps the button for an equipped sign when the player's matching slot
 * holds this id.
 */
using UnityEngine;

public class EquipCharacterCell : MonoBehaviour {

	public EquipManagerLogic manager;

	public WeaponConfiguration.ShopItem characterItem;

	public UISprite characterSprite;

	public UILabel characterLabel;

	public UISprite btnSprite;

	public bool isBuy;

	public UISprite equipedSign;

	public UILabel description;

	public UICalcExpression bg;
	public UICalcExpression left;
	public UICalcExpression right;

	// Use this for initialization
	void Start () {
		// All three expressions run buildStack before any of them runs CalcValues.
		bg.buildStack ();
		left.buildStack ();
		right.buildStack ();
		bg.CalcValues ();
		left.CalcValues ();
		right.CalcValues ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// isBuy is set only by updateData, so before the first updateData it is false and a click
	/// equips.
	/// </summary>
	public void OnBuyOrEquip(){
		if (isBuy) {
			manager.OnBuyCharacter(characterItem);
		}else {
			manager.OnEquipCharacter(characterItem);
		}
	}

	public void updateData(){

		if (characterItem != null) {
			// No pack entry for this id means the item is not owned, so the button offers a
			// purchase.
			if(GameSetting.GetInstance ().GetPackItem(characterItem.id) == null){
				isBuy = true;
				btnSprite.spriteName = "buy_btn";
				btnSprite.transform.parent.GetComponent<UIButtonPressState>().name = "buy_btn_force";
			}else{
				isBuy = false;
				btnSprite.spriteName = "equip_btn";
				btnSprite.transform.parent.GetComponent<UIButtonPressState>().name = "equip_btn_force";
			}
			// An item matching none of the four types leaves the sign and button visibility as
			// they were.
			if(characterItem is WeaponConfiguration.BulletProof){

				// When this id is equipped, the button's parent object is hidden, so the item can
				// be neither bought nor equipped again from this cell.
				if(GameSetting.GetInstance().playerConfiguration.bulletProof.itemId == characterItem.id){
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}else{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			if(characterItem is WeaponConfiguration.Glove){
				
				if(GameSetting.GetInstance().playerConfiguration.glove.itemId == characterItem.id){
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}else{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}
			
			if(characterItem is WeaponConfiguration.GoldenClip){
				
				if(GameSetting.GetInstance().playerConfiguration.goldenClip.itemId == characterItem.id){
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}else{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			if(characterItem is WeaponConfiguration.GoldenBullet){
				
				if(GameSetting.GetInstance().playerConfiguration.goldenBullet.itemId == characterItem.id){
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}else{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			characterLabel.text = characterItem.name;
			characterSprite.spriteName = characterItem.altasName;
			// The description is a word key looked up through wordManager, while the name is shown
			// as stored.
			description.text = GameSetting.GetInstance().wordManager.GetWord(characterItem.description);
			// Resizes the sprite to match its newly assigned sprite name.
			characterSprite.MakePixelPerfect();
		}
	}
}
