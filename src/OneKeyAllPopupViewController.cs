/*
 * A popup that lets the player buy every spinner prize not yet received for a fixed gold price.
 * setItems fills the slot objects from the list. OnConfirm either starts the not-enough-money
 * flow, or charges the gold, grants those prizes through spinnerManager, rebuilds and refreshes
 * the spinner, and saves.
 */
using UnityEngine;

public class OneKeyAllPopupViewController : MonoBehaviour {
	public Transform p1;
	public Transform p2;
	public GameObject[] itemsObject;
	
	private SpinnerManager.SpinnerItem[] slotItemList;
	public int	gold;
	public SpinnerManager spinnerManager;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClose() {
		Destroy(this.gameObject);
	}
	
	public void setItems(SpinnerManager.SpinnerItem[] slotItemList) {
		this.slotItemList = slotItemList;
		int k = 0;
		foreach(SpinnerManager.SpinnerItem item in slotItemList) {
			if(!item.hasReceived) {
				// k counts the unreceived items, so itemsObject needs at least that many entries;
				// the slots from k onward are hidden below.
				itemsObject[k++].GetComponent<SpinnerSlot>().setSlotContent(item.count, item.name);
			}
		}
		
		p1.GetComponent<UIGridMid>().Reposition();
		p2.GetComponent<UIGridMid>().Reposition();
		
		for(int i = k; i < itemsObject.Length; i++) {
			itemsObject[i].SetActive(false);
		}
	}
	
	public void OnConfirm() {
		if(GameSetting.GetInstance().playerConfiguration.resource.gold < gold) {
			spinnerManager.ShowLuckOfMoney(new Resource(gold, 0));
			spinnerManager.uicamera.enableMouseOrTouch();
			spinnerManager.topBar.goBack = true;
		} else {
			GameSetting.GetInstance().playerConfiguration.resource -= new Resource(gold, 0);
			ThirdPartUtil.CountlyEvent("SPINNER_GETALL");
			// DCCoin.lost is called only when the balance after the charge is below 9999.
			if(GameSetting.GetInstance().playerConfiguration.resource.gold < 9999) {
				DCCoin.lost("spinGetAll", "gold", gold, GameSetting.GetInstance().playerConfiguration.resource.gold);
			}
			
			foreach(SpinnerManager.SpinnerItem item in slotItemList) {
				if(!item.hasReceived) {
					spinnerManager.GetSpinnerItem(item);
				}
			}
			
			// The spinner is rebuilt only after every prize has been granted; then the screens are
			// refreshed and the settings saved.
			spinnerManager.buildItemList();
			spinnerManager.randomSlots();
			spinnerManager.updateData();
			
			spinnerManager.updateSpinInfo();
			
			spinnerManager.topBar.updateUserInfo();
			
			GameSetting.GetInstance().save();
		}
		
		
		Destroy(this.gameObject);
	}
}
