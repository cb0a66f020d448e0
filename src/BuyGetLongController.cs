/*
 * Styles the UILabel on this object from GameSetting, setting alpha and color and multiplying its
 * scale. It then builds a price line from word keys placed around the money field.
 */
using UnityEngine;

public class BuyGetLongController : MonoBehaviour {
	
	/// <summary>
	/// Inserted as-is, just before the uiShop1 word.
	/// </summary>
	public string money;
	// Use this for initialization
	void Start () {
		UILabel label = GetComponent<UILabel>();
		
		label.alpha = GameSetting.GetInstance().inforAlpha;
		label.color = GameSetting.GetInstance().infoColor;
		label.transform.localScale*=GameSetting.GetInstance().infoSize;
		
		if(GameSetting.GetInstance().isPurchseShowGet) {
			// The short form is pp5 + money + uiShop1 in both branches. The long form is pp3, then
			// pp1 or pp2 depending on isPurchseShowGet, then pp4 + money + uiShop1.
			if(GameSetting.GetInstance().isPurchaseShowShort) {
				label.text = GameSetting.GetInstance().wordManager.GetWord("pp5") + money + GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}else {
				label.text = GameSetting.GetInstance().wordManager.GetWord("pp3")+GameSetting.GetInstance().wordManager.GetWord("pp1")+GameSetting.GetInstance().wordManager.GetWord("pp4") + money + GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}  
			 
		} else {
			if(GameSetting.GetInstance().isPurchaseShowShort) {
				label.text = GameSetting.GetInstance().wordManager.GetWord("pp5") + money + GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			} else {
				label.text = GameSetting.GetInstance().wordManager.GetWord("pp3")+GameSetting.GetInstance().wordManager.GetWord("pp2")+GameSetting.GetInstance().wordManager.GetWord("pp4") + money + GameSetting.GetInstance().wordManager.GetWord("uiShop1");
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
