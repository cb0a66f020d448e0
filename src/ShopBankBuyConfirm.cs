/*
 * Confirmation dialog for a bank payment. updateData fills the icon, the real-money price and the
 * granted amount from payment. OnConfirm credits the resources, asks updateGameObject to refresh
 * its table and destroys the dialog. OnClose, or Escape once the tutorials are over, just destroys
 * it.
 */
using UnityEngine;
using GameConfigure;

public class ShopBankBuyConfirm : MonoBehaviour
{
	public WeaponConfiguration.Payment payment;
	public UISprite itemSprite;
	public UILabel descriptionLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public GameObject updateGameObject;
	public UILabel buyMoneyLabel;

	void Start ()
	{

	}
	
	void Update ()
	{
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
		if(GameSetting.GetInstance().isCutOff)
		{
			// During a cut-off sale the credited resource is scaled by 1 + cutOffRate. Example:
			// cutOffRate 0.2 turns 1000 into 1200.
			Resource tempResource=payment.resource*(1+payment.cutOffRate);
			GameSetting.GetInstance().purchaseResource(tempResource);
		}
		else
		{
			GameSetting.GetInstance().purchaseResource(payment.resource);
		}
			


		updateGameObject.SendMessage("UpdateDataInTable");
		Destroy(this.gameObject);
	}

	public void updateData ()
	{
		itemSprite.spriteName=payment.altasName;
		itemSprite.MakePixelPerfect();

		// dollar is in hundredths: 499 shows as "4.99", and 500 shows as "5".
		var leftMoney=payment.dollar%100;
		if(leftMoney>0)
		{
			buyMoneyLabel.text=(payment.dollar/100).ToString()+"."+leftMoney.ToString();
		}
		else
		{
			buyMoneyLabel.text=(payment.dollar/100).ToString();
		}

		double rate=1;
		if(GameSetting.GetInstance().isCutOff)
		{
			rate+=payment.cutOffRate;
		}

		// Cash is shown when the payment grants any cash, otherwise gold. The value is scaled like
		// OnConfirm and truncated to an int.
		if(payment.resource.cash>0)
		{
			priceSprite.spriteName="cash";
			priceLabel.text=((int)(payment.resource.cash*rate)).ToString();
		}
		else
		{
			priceSprite.spriteName="gold";
			priceLabel.text=((int)(payment.resource.gold*rate)).ToString();
		}

		priceSprite.MakePixelPerfect();
	}
}
