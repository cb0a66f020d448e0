/*
 * A confirm popup for doubling daily rewards. OnConfirm charges Resource(100,0) when the player's
 * resource is at least that much and tells dailyrewardViewController to refresh. Otherwise it
 * opens a shortage popup for the same price.
 */
using UnityEngine;

public class BuyDoubleDailyRewardNotifyViewController : MonoBehaviour {
	public DailyRewardViewController dailyrewardViewController;
	
	public GameObject luckOfMoneyGameObject;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
            OnClose();
	}
	
	public void OnConfirm() {
		if(GameSetting.GetInstance().playerConfiguration.resource>=new Resource(100,0)) {
			// The price is deducted and the flag set before save, so both are stored together;
			// then the view is refreshed and closed.
			GameSetting.GetInstance().playerConfiguration.resource -= new Resource(100,0);
			GameSetting.GetInstance().playerConfiguration.hasDoubleDailyReward = true;
			GameSetting.GetInstance().save();
			dailyrewardViewController.updateInfo();
			OnClose();
		} else {
			GameObject obj = Instantiate(luckOfMoneyGameObject) as GameObject;
			obj.transform.parent = transform.parent;
			obj.transform.localPosition = new Vector3(0,0,-350);
			obj.transform.localScale = new Vector3(1,1,1);
			// This popup stays open and is handed to the shortage popup as pushNotificationObject.
			obj.GetComponent<LuckOfMoneyController>().pushNotificationObject = gameObject;
			obj.GetComponent<LuckOfMoneyController>().resource = new Resource(100,0);
			obj.GetComponent<LuckOfMoneyController>().updateData();
		}
	}
	
	public void OnClose() {
    	Destroy(this.gameObject);
	} 
}
