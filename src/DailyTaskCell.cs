/*
 * Shows one daily task row with its numbered name, its gold or cash reward, and either progress
 * text, a collected note or an action button. The parent DailyTaskViewController sets index, task
 * and itself before calling updateData. Collect claims a completed task through the shared
 * dailyTaskController and flies a copy of rewardObject to the matching top-bar label. A second
 * later it pulses that counter. Each taskListener notification re-renders the row and the panel's
 * totals.
 */
using UnityEngine;
using System.Collections;

public class DailyTaskCell : MonoBehaviour {
	public UILabel name;
	public UISprite rewardSprite;
	public UILabel rewardLabel;
	public GameObject btn;
	public UILabel btnLabel;
	public UILabel process;
	
	public   PlayerConfiguration.DailyTask task;
	public int index;
    public   DailyTaskViewController dailyTaskViewController;

	public GameObject rewardObject;

	/// <summary>
	/// Cached by updateData and read by Collect to pick the fly target and the counter to pulse.
	/// </summary>
	private bool isGold;

	// Use this for initialization
	void Start () {
		// Paired with the removal in OnDestroy so the event stops calling into a destroyed cell.
		GameSetting.GetInstance ().dailyTaskController.taskListener += updateListener;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateListener(){
		updateData ();
		dailyTaskViewController.updateAllTask ();

	}

	public void updateData(){
		// Index is zero-based, so index 0 with a task named X shows "1.X".
		name.text = string.Empty + (index+1) + "."+task.name;
		// A positive cash reward takes precedence; otherwise the gold reward is shown, even if it
		// is zero.
		if (task.cashReward > 0) {
			rewardSprite.spriteName = "cash";
			rewardSprite.MakePixelPerfect();
			rewardLabel.text = "*"+task.cashReward;
			isGold = false;
		} else {
			rewardSprite.spriteName = "gold";
			rewardSprite.MakePixelPerfect();
			rewardLabel.text = "*"+task.goldReward;
			isGold = true;
		}
		// There are three states. Completed but unclaimed shows the claim button, claimed shows a
		// done text, and anything else shows progress such as "3/10".
		if (GameSetting.GetInstance ().dailyTaskController.isTaskCompleted (task) && !task.isCollected) {
			process.gameObject.SetActive(false);
				btn.SetActive (true);
				btnLabel.text = GameSetting.GetInstance ().wordManager.GetWord("uiDailyTask14");
		} else if (task.isCollected) {
			process.gameObject.SetActive(true);
			btn.SetActive(false);
			process.text = GameSetting.GetInstance ().wordManager.GetWord ("uiDailyTask3");
		} else {
			process.gameObject.SetActive(true);
			btn.SetActive(false);
			process.text = string.Empty + task.process + "/" + task.goalProcess;
            // The task in slot 8 of the player's list shows a "GO" button instead of its progress
            // while it is not completed.
            if (task == GameSetting.GetInstance().playerConfiguration.dailyTasks[8])
            {
                process.gameObject.SetActive(false);
                btn.SetActive(true);
                btnLabel.text = "GO";
            }
		}
	}

	public void Collect(){
		if (GameSetting.GetInstance ().dailyTaskController.isTaskCompleted (task) && !task.isCollected) {
			GameSetting.GetInstance ().dailyTaskController.getReward(task);

			fly = Instantiate(rewardObject) as GameObject;
			fly.transform.parent = rewardObject.transform.parent;
			fly.transform.localScale = rewardObject.transform.localScale;
			fly.transform.localPosition = rewardObject.transform.localPosition;
			
			// The target takes x and y from the top-bar label but keeps the clone's own z, so the
			// clone moves only in its plane.
			Vector3 target;
			if(isGold){
				target = new Vector3(dailyTaskViewController.gameEntry.topBarLogic.goldLabel.transform.position.x,dailyTaskViewController.gameEntry.topBarLogic.goldLabel.transform.position.y,fly.transform.position.z);
			}else{
				target = new Vector3(dailyTaskViewController.gameEntry.topBarLogic.cashLabel.transform.position.x,dailyTaskViewController.gameEntry.topBarLogic.cashLabel.transform.position.y,fly.transform.position.z);
			}
			
			iTween.MoveTo(fly,iTween.Hash("position",target , "islocal", false, "easetype", iTween.EaseType.easeInQuad, "time", 1.0f)); 
			
			// The coroutine waits the same 1.0 s as the tween before removing the clone.
			StartCoroutine(addResource(isGold));

		}else if(task==GameSetting.GetInstance().playerConfiguration.dailyTasks[8]){
            ThirdPartUtil.CountlyEvent("OFFERWALL_CLICK_DAILY_TASK", "TYPE", (GameSetting.GetInstance().playerConfiguration.isRMBPlayer ? "PAID_USER" : "UNPAID_USER"));
		}
		updateData ();
		dailyTaskViewController.updateAllTask ();


	}
	/// <summary>
	/// Holds the latest clone so addResource can destroy it after the flight.
	/// </summary>
	private GameObject fly;

	public IEnumerator addResource(bool hasGold){
		yield return new WaitForSeconds (1.0f);
		Destroy (fly);

		if(hasGold){
			
			// Enabling and resetting the TweenScale replays the counter's pulse.
			dailyTaskViewController.gameEntry.topBarGoldObject.GetComponent<TweenScale>().enabled = true;
			
			dailyTaskViewController.gameEntry.topBarGoldObject.GetComponent<TweenScale>().Reset();
		}else{
			dailyTaskViewController.gameEntry.topBarCashObject.GetComponent<TweenScale>().enabled = true;
			
			dailyTaskViewController.gameEntry.topBarCashObject.GetComponent<TweenScale>().Reset();
		}
		
		dailyTaskViewController.gameEntry.updateTopBar ();
	}


	void OnDestroy(){
		GameSetting.GetInstance().dailyTaskController.taskListener -= updateListener;
	}
}
