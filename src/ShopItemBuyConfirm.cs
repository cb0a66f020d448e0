/*
 * Confirmation popup for buying an item in a batch of defaultBuyNum (5).
 * ShopManagerLogic.OnBuyItems creates it, sets item and updateGameObject, and then calls
 * updateData to fill in the labels. OnConfirm asks GameSetting.buyItems for the whole batch. On
 * failure it sends ShowLuckOfMoney with the batch cost to updateGameObject; on success it sends
 * ContinueGaming and UpdateDataInTable and destroys the popup.
 */
using UnityEngine;

public class ShopItemBuyConfirm : MonoBehaviour {
	
	public const int defaultBuyNum = 5;
	
	public WeaponConfiguration.ShopItem item;

	public UILabel descriptionLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public GameObject updateGameObject;
	public UILabel nameLabel;
	public UISprite itemSprite;
	public bool notCloseIm = false;//如果需要依次购买，则购买面板不应该关闭。比如补给包5个一起买
	
	// Use this for initialization
	void Start () {
		
	}

	void Update ()
	{
		// Escape only closes the popup once the tutorials are over.
		if(Input.GetKeyUp(KeyCode.Escape)&&GameSetting.GetInstance().isTutorialsOver){
			OnClose();	
		}
	}
	
	public void OnClose()
	{
		updateGameObject.SendMessage("ContinueGaming",SendMessageOptions.DontRequireReceiver);
		Object.Destroy(gameObject);
	}
	
	public void OnConfirm(){
		if(!GameSetting.GetInstance().buyItems(item,defaultBuyNum)){
			updateGameObject.SendMessage("ShowLuckOfMoney",item.resource*defaultBuyNum);

            if (notCloseIm == false)
            {
                if (updateGameObject != null)
                {
                    updateGameObject.SendMessage("UpdateDataInTable");
                }    
                Destroy(gameObject);
            }
		}
		else{
			updateGameObject.SendMessage("ContinueGaming",SendMessageOptions.DontRequireReceiver);
			if(updateGameObject != null){
				updateGameObject.SendMessage("UpdateDataInTable");
			}
			Destroy(gameObject);
		}
	}
	
	public void updateData(){
		descriptionLabel.text = GameSetting.GetInstance().wordManager.GetWord(item.description);
		// The price is shown in cash when the item has any cash cost, otherwise in gold, always
		// for the full batch; with a cash cost of 20 per item the label reads 100.
		if(item.resource.cash>0){
			priceSprite.spriteName = "cash";
			priceLabel.text = (item.resource*defaultBuyNum).cash+"";	
		}else{
			priceSprite.spriteName = "gold";
			priceLabel.text = (item.resource*5).gold+"";	
		}
		priceSprite.MakePixelPerfect();
		nameLabel.text = item.name;
		itemSprite.spriteName = item.altasName;
		itemSprite.MakePixelPerfect();
	}
}
