/*
 * One row in the bank shop. updateData shows the granted amount with thousands separators, a
 * struck-out original and the raised amount during a cut-off sale (plus a hot badge when isHot),
 * or the plain amount with an optional buff percentage otherwise. It also shows the real-money
 * price and the name. OnBuy starts the store purchase for the payment's sku and logs an analytics
 * event with the price in whole units, unless isInstallFreedom is set.
 */
using UnityEngine;
using GameConfigure;

public class ShopBankItemCell : MonoBehaviour
{
	public ShopManagerLogic shopManagerLogic;
	public UISprite sprite;
	public UILabel label;

	public WeaponConfiguration.Payment payment;

	public UILabel buyMoneyLabel;
	public UILabel nameLabel;
	public UILabel cutOffOriginalLabel;
	public UILabel cutOffNowLabel;

	public UISprite cutOffLine;

	public UISprite hotSprite;

	public UILabel buffUpLabel;
	public GameObject buffUpObject;

	
	void Start()
	{

	}

	
	void Update ()
	{
	
	}

	public void OnBuy()
	{
		
		if(!GameSetting.GetInstance().isInstallFreedom)
		{
			ThirdPartUtil.PurchasePay(payment.sku);
			ThirdPartUtil.CountlyEvent("IAP_CLICK_"+GameSetting.GetInstance().bankSource.ToString(),(float)payment.dollar/100);
		}
	}

	public void updateData()
	{
		int resource=0;
		string superNumberWord=string.Empty;
		if(payment.resource.gold>0)
		{
			sprite.spriteName="gold";
			resource=payment.resource.gold;
			label.text="*"+superNumberWord;
		}
		else
		{
			sprite.spriteName="cash";
			resource=payment.resource.cash;
			label.text="*"+superNumberWord;
		}

		if(GameSetting.GetInstance().isCutOff)
		{
			string originalResourceWord=resource.ToString();
			originalResourceWord=addComma(originalResourceWord);
			// The boosted amount is truncated. Example: 1000 at cutOffRate 0.25 becomes 1250.
			resource=(int)(resource*(1+payment.cutOffRate));
			superNumberWord=resource.ToString();
			superNumberWord=addComma(superNumberWord);
			
			label.gameObject.SetActive(false);
			cutOffLine.gameObject.SetActive(true);
			cutOffNowLabel.gameObject.SetActive(true);
			cutOffOriginalLabel.gameObject.SetActive(true);
			cutOffNowLabel.text="*"+superNumberWord;
			cutOffOriginalLabel.text="*"+originalResourceWord;
			
			// The strike line spans the original label's rendered width times its scale, plus 15.
			cutOffLine.transform.localScale=new Vector3(cutOffOriginalLabel.relativeSize.x*cutOffOriginalLabel.transform.localScale.x+15,4,1);
			buffUpObject.SetActive(false);

			if(payment.isHot)
			{
				hotSprite.gameObject.SetActive(true);
			}
			else
			{
				hotSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			superNumberWord=resource.ToString();
			superNumberWord=addComma(superNumberWord);
			
			label.gameObject.SetActive(true);
			cutOffLine.gameObject.SetActive(false);
			cutOffNowLabel.gameObject.SetActive(false);
			cutOffOriginalLabel.gameObject.SetActive(false);
			label.text="*"+superNumberWord;
			if(payment.buffUp>0)
			{
				buffUpLabel.text="+"+payment.buffUp+"%";
			}else
			{	
				buffUpObject.SetActive(false);
			}
			hotSprite.gameObject.SetActive(false);
		}

		sprite.spriteName=payment.altasName;
		sprite.MakePixelPerfect();

		// With cents, dollar 199 shows "1.99". Whole amounts get localized words appended, the
		// second only when isShowBuyInShop is set.
		int leftMoney=payment.dollar%100;
		if(leftMoney>0)
		{
			buyMoneyLabel.text=(payment.dollar/100).ToString()+"."+leftMoney.ToString();
		}
		else
		{
			buyMoneyLabel.text=(payment.dollar/100).ToString()+GameSetting.GetInstance().wordManager.GetWord("uiShop1")+(GameSetting.GetInstance().isShowBuyInShop?GameSetting.GetInstance().wordManager.GetWord("pp2"):string.Empty);
		}

		nameLabel.text=payment.name;
	

	}

	/// <summary>
	/// Walks right to left, adding a comma after every third digit except before the first.
	/// "123456" gets a comma at the fourth char from the end and none at index 0, giving "123,456".
	/// </summary>
	static string addComma (string content)
	{
		var result=string.Empty;
		for(int i=content.Length-1;i>=0;i--)
		{
			
			result=content[i] + result;	
			
			if((content.Length-i)%3==0&&i!=0)
			{
				result=","+result;	
			}	
		}
		return result;
	}
}
