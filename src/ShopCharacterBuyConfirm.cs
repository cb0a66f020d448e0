/*
 * Confirmation dialog for buying a character item. updateData shows the description, name, icon
 * and price, cash when the item costs any cash and gold otherwise. OnConfirm asks GameSetting to
 * buy the item. It then sends ShowLuckOfMoney with the price on failure or tryEquipAutomatic on
 * success to updateGameObject, always follows with UpdateDataInTable, and destroys the dialog.
 */
using UnityEngine;
using GameConfigure;

public class ShopCharacterBuyConfirm : MonoBehaviour
{
	public WeaponConfiguration.ShopItem item;

	public UILabel descriptionLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public UILabel nameLabel;
	public UISprite itemSprite;

	public GameObject updateGameObject;

	void Start ()
	{
	}
	
	void Update ()
	{
		// Escape closes the dialog only after the tutorials are over.
		if (Input.GetKeyUp(KeyCode.Escape)&&GameSetting.GetInstance().isTutorialsOver) {
			OnClose();
		}
	}

	public void OnClose ()
	{
		Destroy(this.gameObject);
	}

	public void OnConfirm ()
	{
		//Register
		if(!GameSetting.GetInstance().buyCharacter(item))
		{
			updateGameObject.SendMessage("ShowLuckOfMoney",item.resource);
		}
		else
		{
			updateGameObject.SendMessage("tryEquipAutomatic",item);
		}
		updateGameObject.SendMessage("UpdateDataInTable");
		Destroy(this.gameObject);
	}

	public void updateData ()
	{
		descriptionLabel.text= GameSetting.GetInstance().wordManager.GetWord(item.description);
		
		nameLabel.text=item.name;
		itemSprite.spriteName=item.altasName;
		itemSprite.MakePixelPerfect();
		
		if(item.resource.cash>0)
		{
			priceSprite.spriteName="cash";
			priceLabel.text=item.resource.cash.ToString();
		}
		else
		{
			priceSprite.spriteName="gold";
			priceLabel.text=item.resource.gold.ToString();
		}
		priceSprite.MakePixelPerfect();
	}
}
