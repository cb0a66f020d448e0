/*
 * One row of the shop's items tab. ShopManagerLogic.updateTable sets item and shopManagerLogic and
 * then calls updateData, which shows the count held in the pack and the price of a five-item
 * batch: cash if the item has any cash cost, otherwise gold. OnBuy hands the item to OnBuyItems,
 * which opens the confirm popup.
 */
using UnityEngine;

public class ShopItemCell : MonoBehaviour {
	
	private const int defaultBuyNum = 5;
	
	public WeaponConfiguration.ShopItem item;
	public UISprite itemSprite;
	public UILabel descritionLabel;
	public UILabel nameLabel;
	public UILabel numLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public GameObject buyBtn;
	public GameObject equipBtn;
	
	public ShopManagerLogic shopManagerLogic;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData(){
		
		itemSprite.spriteName = item.altasName;
		itemSprite.MakePixelPerfect();
		descritionLabel.text = GameSetting.GetInstance().wordManager.GetWord(item.description);
		nameLabel.text = item.name;
		int num = GameSetting.GetInstance().getPackItemNum(item.id);
		numLabel.text = num+"";
		if(item.resource.cash>0){
			priceSprite.spriteName = "cash";
			priceLabel.text = (item.resource*defaultBuyNum).cash+"";	
		}else{
			priceSprite.spriteName = "gold";
			priceLabel.text = (item.resource*defaultBuyNum).gold+"";	
		}
		
	}
	
	public void OnBuy(){
		Debug.Log("OnBuy");
		shopManagerLogic.OnBuyItems(item);
	}
}
