/*
 * Receives string values by method name and turns them into changes on the shared GameSetting
 * instance, then tells on-screen objects found by name to refresh. The gift and payment handlers
 * parse or pass the value on and update currency or purchase state. They then send refresh
 * messages to PanelLogic and Top, and for payments also to ShopManagerLogic and ExMissionReward,
 * skipping any object that is absent. The update* setters treat the string "1" as true; some write
 * false for other values, while others can only switch a flag on.
 */
using UnityEngine;

public class SomeCallBacks : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		AddVirtualCash();
	}
	
	private void PaidSuccess(){
		CheckPayItems();
	}
	private void AddVirtualCash(){
	}
    
	/// <summary>
	/// gold must be an integer string; int.Parse throws on anything else before any UI is touched.
	/// This value goes to addCash, while AddGiftGem feeds addGold.
	/// </summary>
	private void AddGiftGold(string gold) {
		GameSetting.GetInstance().addCash(int.Parse(gold));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if(panelLogic!=null){
			panelLogic.SendMessage("updateTopBar");
		}
		GameObject top = GameObject.Find("Top");
		if(top!=null){
			top.SendMessage("updateUserInfo");
		}
	}
	
	
	public void AddGiftGem(string gem) {
		GameSetting.GetInstance().addGold(int.Parse(gem));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if(panelLogic!=null){
			panelLogic.SendMessage("updateTopBar");
		}
		GameObject top = GameObject.Find("Top");
		if(top!=null){
			top.SendMessage("updateUserInfo");
		}
	}
	
	void OnApplicationFocus(bool focus){
		if(focus){
			CheckPayItems();
		  	AddVirtualCash();
		}
	}
	
	#region Payment Manager
	//支付成功
	private void PaySuccess(string sku){
		Debug.Log("PaySuccess:"+sku);
		GameSetting.GetInstance().OnPaySuccess(sku);
        // Only the Top refresh below uses DontRequireReceiver; for the other three objects,
        // SendMessage logs an error if the found object has no OnPaySuccess method.
        GameObject go = GameObject.Find("ShopManagerLogic");
        if(go!=null){
        	go.SendMessage("OnPaySuccess");
        }
        GameObject panelLogic = GameObject.Find("PanelLogic");
        if(panelLogic!=null){
        	panelLogic.SendMessage("OnPaySuccess");
        }
        GameObject exMissionReward = GameObject.Find("ExMissionReward"); 
        if(exMissionReward!=null){
        	exMissionReward.SendMessage("OnPaySuccess");
        }
        GameObject topBar = GameObject.Find("Top"); 
        if(topBar!=null){
        	topBar.SendMessage("updateUserInfo",SendMessageOptions.DontRequireReceiver);
        }
	}
	
	
	private void CheckPayItems(){
			try{
			} catch(System.Exception e) {
				Debug.Log(e);
        }
	}
	#endregion
    #region imsi
    public void updateIMSI(string code) {
        GameSetting.GetInstance().updateIMSI(code);
    }
    #endregion
    
    public void updateIsPurchseShowGet(string content){
    	// Only "1" sets the flag; any other value leaves it as it was, so once on it stays on
    	// unless other code clears it.
    	if(content=="1"){
    		GameSetting.GetInstance().isPurchseShowGet = true;
    	}
    }
    
    public void updateIsPurchseShowShort(string content){
    	if(content == "1"){
    		GameSetting.GetInstance().isPurchaseShowShort = true;
    	}
    }
    
    public void updateMusicSetting(string isOpen){
    	// Any value other than "1", including an empty string, turns both music and sound off;
    	// each branch saves the configuration at once.
    	if (isOpen == "1") {
    		Debug.Log("IsMusicEnabled=true");
    		GameSetting.GetInstance().playerConfiguration.isMusicOn = true;
    		GameSetting.GetInstance().playerConfiguration.isSoundOn = true;
    		GameSetting.GetInstance().save();
        	}else{
        		Debug.Log("IsMusicEnabled=false");
        		GameSetting.GetInstance().playerConfiguration.isMusicOn = false;
        		GameSetting.GetInstance().playerConfiguration.isSoundOn = false;
        		GameSetting.GetInstance().save();
        }
    	
    }
    public void updateIsShowBuyInShop(string content){
    	// Same one-way rule as updateIsPurchseShowGet.
    	if (content == "1") {
    		GameSetting.GetInstance().isShowBuyInShop = true;
        	}	
    }
    public void updateIsShowMoreGame(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().isShowMoreGame = true;
        	}
    }
    public void updateIsShowOneMaoBtn(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().isShowOneMaoBtn = true;
    		
        	}
    		
        	
    }
    public void updateInfoAlpha(string content){
    	// float.Parse uses the current culture and throws on text it cannot read, so a bad value
    	// leaves inforAlpha unchanged.
    	GameSetting.GetInstance().inforAlpha = float.Parse(content);
    }
    public void updateDisablePop(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().disablePop = true;
        	}
    }
    
    public void updateDisableRight(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().disableRight = true;
        	}
    }
    /// <summary>
    /// Unlike the one-way setters above, this one and the next two write false for any value other
    /// than "1".
    /// </summary>
    public void updateShowExMissionRewardShowWord(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().showExMissionRewardShowWord = true;
        }else{
        	GameSetting.GetInstance().showExMissionRewardShowWord = false;
        }
    }
    public void updateShowExMissionReward(string content){
    	if (content == "1") {
    		GameSetting.GetInstance().showExMissionReward = true;
        }else{
        	GameSetting.GetInstance().showExMissionReward = false;
        }
    }
    public void updateShowExMissionBtnBuyWithMoney(string content){
    	
    	if (content == "1") {
    		GameSetting.GetInstance().showExMissionBtnBuyWithMoney = true;
        }else{
        	GameSetting.GetInstance().showExMissionBtnBuyWithMoney = false;
        }
    }
    
    public void updateSomeWordColor(string colorString) {
    	Color someWordColor = Color.white;
		string[] colorStr = colorString.Split(new string[]{","}, System.StringSplitOptions.None);
		// Exactly four comma-separated integers are needed; otherwise the colour stays white. Each
		// part is divided by 256, so "255,128,0,128" gives about (0.996, 0.5, 0, 0.5). A
		// non-numeric part makes int.Parse throw and leaves infoColor unchanged.
		if(colorStr.Length == 4){
			someWordColor.r = int.Parse(colorStr[0]) / 256F;
			someWordColor.g = int.Parse(colorStr[1]) / 256F;
			someWordColor.b = int.Parse(colorStr[2]) / 256F;
			someWordColor.a = int.Parse(colorStr[3]) / 256F;
		}
		GameSetting.GetInstance().infoColor = someWordColor;
    }
    
    public void updateinfoSize(string content){
    	GameSetting.GetInstance().infoSize = float.Parse(content);
    }
    
    public void updateExMissionBigBtn(string content){
    	Debug.Log("updateExMissionBigBtn:"+content);
    	if(content == "1"){
    		GameSetting.GetInstance().showExMissionBigBuyBtn = true;
    	}else{
    		GameSetting.GetInstance().showExMissionBigBuyBtn = false;
    	}
    }
    
    public void updateIsExBuyBtnShowDetial(string content){
    	Debug.Log("updateIsExBuyBtnShowDetial:"+content);
    	if(content == "1"){
    		GameSetting.GetInstance().isExBuyBtnShowDetial = true;
    	}else{
    		GameSetting.GetInstance().isExBuyBtnShowDetial = false;
    	}
    }
}
