/*
 * Shop cell for one character item. updateData shows a price and buy button while the item is not
 * in the pack, otherwise an acquired mark. In both cases it sets the icon, localized description
 * and name. OnBuy hands the item to shopManagerLogic, and OnPress only logs.
 */
using UnityEngine;
using GameConfigure;

public class ShopCharacterCell : MonoBehaviour
{
	public WeaponConfiguration.ShopItem item;

	public UISprite characterSpritel;
	public UILabel descriptionLabel;
	public UILabel nameLabel;

	public GameObject btn;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public ShopManagerLogic shopManagerLogic;


	public UISprite acquiredSprite;
	
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void updateData ()
	{
		
			// GetPackItem returning null means the item is not owned yet, so the buy button is
			// shown.
			if(GameSetting.GetInstance().GetPackItem(item.id)==null)
			{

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
				btn.SetActive(true);
				acquiredSprite.gameObject.SetActive(false);
			}
			else
			{
				btn.SetActive(false);
				acquiredSprite.gameObject.SetActive(true);
			}
		

		characterSpritel.spriteName=item.altasName;
		characterSpritel.MakePixelPerfect();

		descriptionLabel.text=GameSetting.GetInstance().wordManager.GetWord(item.description);
		
		nameLabel.text=item.name;

	}

	public void OnBuy ()
	{
		shopManagerLogic.OnBuyCharacter(item);

	}

	void OnPress(bool pressed)
	{
		Debug.Log("OnPress ");
	}

}
