/*
 * Builds the daily task panel from today's list of four tasks. The first three become
 * DailyTaskCell rows, and the fourth is a bonus that can be claimed once all three are completed.
 * updateData rebuilds the rows; updateAllTask, which each cell also calls, only recounts and
 * restyles the bonus button. OnReward claims the bonus and flies gold and cash copies along curved
 * paths to the top bar. One second later it pulses both counters and refreshes the entry screen.
 */
using UnityEngine;
using System.Collections;

public class DailyTaskViewController : MonoBehaviour {
	public   GameEntry gameEntry;
	public GameObject cell;
	public Transform cellParent;
	public UILabel finishAllTaskLabel;
	public UISprite rewardBtnBg; 
	
	/// <summary>
	/// True only when all three tasks are completed and the bonus is uncollected; OnReward does
	/// nothing otherwise.
	/// </summary>
	private bool canCollectAll;
	
	public GameObject goldObject;
	public GameObject cashObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateData(){
		PlayerConfiguration.DailyTask[] tasks = GameSetting.GetInstance().dailyTaskController.todayTask();
		// A list other than four tasks closes the panel; Destroy is deferred, so return at once.
		if(tasks.Length != 4){
			Destroy(gameObject);
			return;
		}
		int i=0;
        foreach (Transform transform in cellParent)
        {
            // Old rows are removed before new ones are added, so repeated calls do not stack rows.
            Destroy(transform.gameObject);
        }
		for (int j=0; j<3; j++) {
			GameObject obj = Instantiate (cell) as GameObject;
			obj.transform.parent = cellParent;
			obj.transform.localPosition = new Vector3 (0, 0, 0);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.GetComponent<DailyTaskCell>().index = j;
			obj.GetComponent<DailyTaskCell>().task = tasks[j];
			obj.GetComponent<DailyTaskCell>().dailyTaskViewController = this;
			obj.GetComponent<DailyTaskCell>().updateData();
			// Counts completion, not collection, so an already claimed task still counts toward
			// the bonus.
			if(GameSetting.GetInstance().dailyTaskController.isTaskCompleted(tasks[j])){
				i++;
			}
		}
		// Each new row starts at local position zero, so Reposition is needed to lay them out in
		// the grid.
		cellParent.GetComponent<UIGrid>().Reposition();
		// For example, two completed tasks show the "uiDailyTask13" word followed by " 2/3".
		finishAllTaskLabel.text = GameSetting.GetInstance().wordManager.GetWord("uiDailyTask13")+" "+i+"/3";
		if (i == 3 && !tasks[3].isCollected) {
			rewardBtnBg.spriteName = "b1";
			canCollectAll = true;
		} else {
			rewardBtnBg.spriteName = "grayBtn";
			canCollectAll = false;
		}
	}

	public void updateAllTask(){
		PlayerConfiguration.DailyTask[] tasks = GameSetting.GetInstance().dailyTaskController.todayTask();
		int i=0;

		// Recounts without rebuilding the rows, so cells that call this keep their current state.
		for (int j=0; j<3; j++) {

			if(GameSetting.GetInstance().dailyTaskController.isTaskCompleted(tasks[j])){
				i++;
			}
		}

		finishAllTaskLabel.text = GameSetting.GetInstance().wordManager.GetWord("uiDailyTask13")+i+"/3";

		if (i == 3 && !tasks[3].isCollected) {
			rewardBtnBg.spriteName = "b1";
			canCollectAll = true;
		} else {
			rewardBtnBg.spriteName = "grayBtn";
			canCollectAll = false;
		}
	}

	public void OnReward(){
		if (canCollectAll) {
			PlayerConfiguration.DailyTask[] tasks = GameSetting.GetInstance().dailyTaskController.todayTask();

			// The bonus task's progress is set to its goal before getReward is called for it.
			tasks[3].process = tasks[3].goalProcess;

			GameSetting.GetInstance().dailyTaskController.getReward(tasks[3]);

			fg = Instantiate(goldObject) as GameObject;
			fc = Instantiate(cashObject) as GameObject;
			fg.transform.parent = goldObject.transform.parent;
			fg.transform.localScale = goldObject.transform.localScale;
			fg.transform.localPosition = goldObject.transform.localPosition;

			fc.transform.parent = cashObject.transform.parent;
			fc.transform.localScale = cashObject.transform.localScale;
			fc.transform.localPosition = cashObject.transform.localPosition;

			// The middle point mirrors the cash label's x across the clone's x and takes the
			// average y. With the clone at (0,0) and the label at (3,4), the point is (-3,2), so
			// the clone swings away from the label before curving into it.
			Vector3 towards = new Vector3(fc.transform.position.x*2-gameEntry.topBarLogic.cashLabel.transform.position.x,(fc.transform.position.y+gameEntry.topBarLogic.cashLabel.transform.position.y)/2,fc.transform.position.z);
			Vector3[] pathC=new Vector3[3];
			pathC[0]=fc.transform.position;
			pathC[1]=towards;
			pathC[2]=new Vector3(gameEntry.topBarLogic.cashLabel.transform.position.x,gameEntry.topBarLogic.cashLabel.transform.position.y,fc.transform.position.z);

			iTween.MoveTo(fc,iTween.Hash("path",pathC , "islocal", false, "easetype", iTween.EaseType.easeInQuad, "time", 1.0f)); 

			Vector3 towardsG = new Vector3(fg.transform.position.x*2-gameEntry.topBarLogic.goldLabel.transform.position.x,(fg.transform.position.y+gameEntry.topBarLogic.goldLabel.transform.position.y)/2,fg.transform.position.z);
			Vector3[] pathG=new Vector3[3];
			pathG[0]=fg.transform.position;
			pathG[1]=towardsG;
			pathG[2]=new Vector3(gameEntry.topBarLogic.goldLabel.transform.position.x,gameEntry.topBarLogic.goldLabel.transform.position.y,fc.transform.position.z);
			
			iTween.MoveTo(fg,iTween.Hash("path",pathG , "islocal", false, "easetype", iTween.EaseType.easeInQuad, "time", 1.0f)); 
			
			// Passing true pulses the gold counter as well as the cash counter, matching the two
			// clones.
			StartCoroutine(addResource(true));

			// Restyles the bonus button right after the claim instead of waiting for the
			// coroutine.
			updateAllTask();
		}
	}

	private GameObject fg;
    private GameObject fc;
	private bool isAnimation;

	public IEnumerator addResource(bool hasGold){
		// Matches the 1.0 s duration of both path tweens.
		yield return new WaitForSeconds (1.0f);
		Destroy (fc);
		Destroy (fg);
		
		if(hasGold){
			
			gameEntry.topBarGoldObject.GetComponent<TweenScale>().enabled = true;
			
			gameEntry.topBarGoldObject.GetComponent<TweenScale>().Reset();
		}

		gameEntry.topBarCashObject.GetComponent<TweenScale>().enabled = true;
		
		gameEntry.topBarCashObject.GetComponent<TweenScale>().Reset();
		
		gameEntry.updateTopBar ();
        gameEntry.updateData();

	}

	/// <summary>
	/// Refreshes the entry screen's data and top bar before the panel is destroyed.
	/// </summary>
	public void OnClose(){
        gameEntry.updateData();
        gameEntry.updateTopBar();
        Destroy(gameObject);
	}
}
