/*
 * Purchase prompt for a resource. Start plays clip. updateData asks GameSetting for the payment
 * that covers resource, shows its icon and name, and picks the message and amount by whether gold
 * or cash is asked for. It builds the price text from the pp word keys and dollar / 100. OnConfirm
 * hands the payment to purchasePayment and closes; OnClose, or Escape after the tutorials, closes
 * without buying.
 */
using UnityEngine;

public class LuckOfMoneyController : MonoBehaviour {
	public GameObject pushNotificationObject;
	public AudioClip clip;
	public Resource resource;
	public UISprite cashSign;
	public UILabel word;
	public UILabel numLabel;
	private WeaponConfiguration.Payment payment;
	public UISprite sprite;
	public UILabel nameLabel;
	public UILabel buyMoneyLabel;
	public UILabel des2Label;
	public UILabel bf;
	// Use this for initialization
	void Start () {
		NGUITools.PlaySound(clip);
	
	}
	
	/// <summary>
	/// payment is only set here, so OnConfirm depends on this having run first.
	/// </summary>
	public void updateData()
	{
		payment=GameSetting.GetInstance().checkPurchasePayment(resource);
		sprite.spriteName=payment.altasName;
		sprite.MakePixelPerfect();
		nameLabel.text=payment.name;
		// If resource asks for any gold, the gold message and amount are shown, even when it also
		// asks for cash.
		if(resource.gold>0)
		{
			word.text=GameSetting.GetInstance().wordManager.GetWord("uiLuckOfMoneyController2");
			buyMoneyLabel.text="*"+payment.resource.gold;
		}else
		{
			word.text=GameSetting.GetInstance().wordManager.GetWord("uiLuckOfMoneyController1");
			buyMoneyLabel.text="*"+payment.resource.cash;
		}
		// isPurchseShowGet picks pp1 or pp2 for both the bf label and the long text.
		// isPurchaseShowShort picks the short pp5 form over the long pp3 + pp1/pp2 + pp4 form.
		if(GameSetting.GetInstance().isPurchseShowGet)
		{
			bf.text=GameSetting.GetInstance().wordManager.GetWord("pp1");
			if(GameSetting.GetInstance().isPurchaseShowShort)
			{
				des2Label.text=GameSetting.GetInstance().wordManager.GetWord("pp5")+(payment.dollar/100)+GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}else
			{
				des2Label.text=GameSetting.GetInstance().wordManager.GetWord("pp3")+GameSetting.GetInstance().wordManager.GetWord("pp1")+GameSetting.GetInstance().wordManager.GetWord("pp4")+(payment.dollar/100)+GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}
			
		}else
		{
			bf.text=GameSetting.GetInstance().wordManager.GetWord("pp2");
			if(GameSetting.GetInstance().isPurchaseShowShort)
			{
				des2Label.text=GameSetting.GetInstance().wordManager.GetWord("pp5")+(payment.dollar/100)+GameSetting.GetInstance().wordManager.GetWord("uiShop1");
				
			}else
			{
				des2Label.text=GameSetting.GetInstance().wordManager.GetWord("pp3")+GameSetting.GetInstance().wordManager.GetWord("pp2")+GameSetting.GetInstance().wordManager.GetWord("pp4")+(payment.dollar/100)+GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)&& GameSetting.GetInstance().isTutorialsOver)
		{
			OnClose();
		}
	}
	public void OnConfirm()
	{
		// The purchase is requested before the window is destroyed.
		GameSetting.GetInstance().purchasePayment(payment);
		Destroy(gameObject);
	}
	public void OnClose()
	{
		Destroy(gameObject);
	}
}
