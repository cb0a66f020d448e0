/*
 * Shows the seven-day daily reward panel and pays out the current day's reward. updateInfo
 * highlights today and shows b1 only while the double reward is not owned. OnGet grants the normal
 * amount, and OnDoubleGet either opens a purchase prompt or grants twice the amount. Both grant
 * paths record the claimed day, save, ask the objects named "PanelLogic" and "Top" to refresh
 * through SendMessage, and destroy the panel.
 */
using UnityEngine;

public class DailyRewardViewController : MonoBehaviour {
	public UISprite[] bgs;
	public int gold;
	public GameObject buyDoubleDailyRewardObject;
	public GameObject b1;

	// Use this for initialization
	void Start () {
	 
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Assumes bgs holds at least seven sprites; day N uses index N-1, so on day 3 bgs[2] gets
	/// "ib2" and the other six get "ib1". A day outside 1 to 7 leaves every background as "ib1".
	/// </summary>
	public void updateInfo(){
		for (int i=0; i<7; i++) {
			if(i==GameSetting.GetInstance().dayOfDailyReward-1){
				bgs[i].spriteName = "ib2";
			}
			else{
				bgs[i].spriteName = "ib1";
			}
		}
		if (!GameSetting.GetInstance().playerConfiguration.hasDoubleDailyReward) {
			b1.SetActive(true);
		} else {
			b1.SetActive(false);
		}
		
	}

	public void OnGet(){
		// A day outside 1 to 7 matches no case, so nothing is granted, yet the day is still
		// recorded and saved below.
		switch (GameSetting.GetInstance().dayOfDailyReward){
		case 1:
			GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.normalGrenade, 5);
			break;
		case 2:
			GameSetting.GetInstance().addResource(new Resource(0, 5000));
			break;
		case 3:
			GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.healthRecover, 5);
			break;
		case 4:
			GameSetting.GetInstance().addResource(new Resource(0, 10000));
			break;
		case 5:
			GameSetting.GetInstance().addResource(new Resource(50, 0));
			break;
		case 6:
			GameSetting.GetInstance().addResource(new Resource(0, 20000));
			break;
		case 7:
			GameSetting.GetInstance().addResource(new Resource(150, 0));
			break;
		}
		// Set before save() so the claimed day is part of what gets saved.
		GameSetting.GetInstance().playerConfiguration.hasReceiveDailyRewardDays = GameSetting.GetInstance().dayOfDailyReward;
		
		GameSetting.GetInstance().save();
		// Both refresh targets are looked up by name, and a missing object only skips its refresh.
		GameObject mainViewLogic = GameObject.Find("PanelLogic");
		if (mainViewLogic != null){
			mainViewLogic.SendMessage("updateTopBar");
		}
		GameObject entry = GameObject.Find("Top");
		if (entry != null){
			entry.SendMessage("updateUserInfo");
		}
		Destroy(gameObject);
	}

	public void OnDoubleGet(){
		// Without the double reward, nothing is granted yet and this panel stays open. A copy of
		// the buyDoubleDailyRewardObject template is placed under the same parent with the same
		// scale and position. It is linked back to this controller and given the template's
		// luckOfMoneyGameObject.
		if (!GameSetting.GetInstance().playerConfiguration.hasDoubleDailyReward) {
			GameObject obj = Instantiate(buyDoubleDailyRewardObject) as GameObject;
			obj.SetActive(true);
			obj.transform.parent = buyDoubleDailyRewardObject.transform.parent;
			obj.transform.localScale = buyDoubleDailyRewardObject.transform.localScale;
			obj.transform.localPosition = buyDoubleDailyRewardObject.transform.localPosition;
			obj.GetComponent<BuyDoubleDailyRewardNotifyViewController>().dailyrewardViewController = this;
			obj.GetComponent<BuyDoubleDailyRewardNotifyViewController>().luckOfMoneyGameObject = buyDoubleDailyRewardObject.GetComponent<BuyDoubleDailyRewardNotifyViewController>().luckOfMoneyGameObject;
		} else {
			// Each amount is twice the OnGet amount for the same day; for example, day 2 gives
			// Resource(0, 10000) instead of Resource(0, 5000).
			switch (GameSetting.GetInstance().dayOfDailyReward){
			case 1:
				GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.normalGrenade, 10);
				break;
			case 2:
				GameSetting.GetInstance().addResource(new Resource(0, 10000));
				break;
			case 3:
				GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.healthRecover, 10);
				break;
			case 4:
				GameSetting.GetInstance().addResource(new Resource(0, 20000));
				break;
			case 5:
				GameSetting.GetInstance().addResource(new Resource(100, 0));
				break;
			case 6:
				GameSetting.GetInstance().addResource(new Resource(0, 40000));
				break;
			case 7:
				GameSetting.GetInstance().addResource(new Resource(300, 0));
				break;
			}
			GameSetting.GetInstance().playerConfiguration.hasReceiveDailyRewardDays = GameSetting.GetInstance().dayOfDailyReward;
			GameSetting.GetInstance().save();
			GameObject mainViewLogic = GameObject.Find("PanelLogic");
			if (mainViewLogic != null){
				mainViewLogic.SendMessage("updateTopBar");
			}
			GameObject entry = GameObject.Find("Top");
			if (entry != null){
				entry.SendMessage("updateUserInfo");
			}
			Destroy(gameObject);
		}
	}
}
