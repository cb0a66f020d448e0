/*
 * Drives the online-reward panel. Update enables collecting once CountdownTimer ends and shows the
 * time remaining. updateData shows the next reward, or the unlock hint when the player is below
 * CountdownTimer.unlockLevel. OnCollect grants the reward, restarts the timer and flies copies of
 * the gold and cash icons to the top bar. A coroutine waits out the one-second flight, then
 * removes the copies and refreshes the top bar and gameEntry.
 */
using UnityEngine;
using System.Collections;

public class OnlineRewardsViewController : MonoBehaviour {
	public UILabel  cashLabel;
	public UILabel  goldLabel;
	public UILabel  timeLabel;
	
	public GameObject goldObject;
	public GameObject cashObject;
	
	public GameEntry gameEntry;
	
	public UISprite collectBg;
	public TopBarLogic topBarLogic;
	
	private bool canReward;
	private bool isAnimation;
	
	private GameObject fg;
	private GameObject fc;
	
	public GameObject unlockWord;
	public GameObject rewardParent;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// canReward flips to true only once per countdown; OnCollect sets it back to false.
		if(!canReward && CountdownTimer.IsEnd()) {
			canReward = true;
			collectBg.spriteName = "b1";
		}
		
		// Below the unlock level the clock reads zero and the rest of Update is skipped.
		if(GameSetting.GetInstance().playerConfiguration.GetLevel()<CountdownTimer.unlockLevel){
			timeLabel.text="00:00:00";
			return;
		}
		
		// Seconds are shown as hh:mm:ss; for example, 3725 shows 01:02:05.
		timeLabel.text = System.TimeSpan.FromSeconds(CountdownTimer.GetTime()).ToString();
	}
	
	public void updateData() {
		Resource r = CountdownTimer.GetResource();
		cashLabel.text = "*" + r.cash;
		goldLabel.text = "*" + r.gold;
		
		if(r.gold <= 0) {
			goldObject.SetActive(false);
		} else {
			goldObject.SetActive(true);
		}
		
		if(GameSetting.GetInstance().playerConfiguration.GetLevel()<CountdownTimer.unlockLevel) {
			unlockWord.SetActive(true);
			rewardParent.SetActive(false);
		} else {
			unlockWord.SetActive(false);
			rewardParent.SetActive(true);
		}
	}
	
	public void OnCollect() {
		if(!canReward) {
			return;
		}
		
		isAnimation = true;
		fg = MonoBehaviour.Instantiate(goldObject) as GameObject;
		fc = MonoBehaviour.Instantiate(cashObject) as GameObject;
		
		fg.transform.parent = goldObject.transform.parent;
		fg.transform.localScale = goldObject.transform.localScale;
		fg.transform.localPosition = goldObject.transform.localPosition;
		
		fc.transform.parent = cashObject.transform.parent;
		fc.transform.localScale = cashObject.transform.localScale;
		fc.transform.localPosition = cashObject.transform.localPosition;
		

		
		// The control point takes the target's x mirrored across the start, and the midpoint y.
		// With a start x of 0 and a target x of 1, it sits at x -1, so the icon swings away before
		// arcing in.
		Vector3 vct_middle = new Vector3(2*fc.transform.position.x-(topBarLogic.cashLabel.transform.position.x), (fc.transform.position.y+topBarLogic.cashLabel.transform.position.y)/2, fc.transform.position.z);
		Vector3[] path = new Vector3[3];
		path[0] = fc.transform.position;
		path[1] = vct_middle;
		path[2] = new Vector3(topBarLogic.cashLabel.transform.position.x, topBarLogic.cashLabel.transform.position.y, fc.transform.position.z);
		iTween.MoveTo(fc, iTween.Hash("path", path, "islocal", false, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
		
		
		Vector3 vgt_middle = new Vector3(2*fg.transform.position.x-(topBarLogic.goldLabel.transform.position.x), (fg.transform.position.y+topBarLogic.goldLabel.transform.position.y)/2, fg.transform.position.z);
		Vector3[] go = new Vector3[3];
		go[0] = fg.transform.position;
		go[1] = vgt_middle;
		go[2] = new Vector3(topBarLogic.goldLabel.transform.position.x, topBarLogic.goldLabel.transform.position.y, fc.transform.position.z);
		iTween.MoveTo(fg, iTween.Hash("path", go, "islocal", false, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
		
		
		ThirdPartUtil.CountlyEvent("ONLINE_REWARD", "SETP", CountdownTimer.StepNum().ToString());
		
		// The reward is read and added before DoStart restarts the timer, and updateData runs
		// after the restart.
		Resource r = CountdownTimer.GetResource();
		
		GameSetting.GetInstance().addResource(r);
		canReward = false;
		
		collectBg.spriteName = "grayBtn";
		
		CountdownTimer.DoStart();
		updateData();
		
		// The one-second wait matches the tween time; the top-bar gold pulse runs only if gold was
		// awarded.
		StartCoroutine(addResource(r.gold > 0));
	}
	
	IEnumerator addResource(bool hasGold) {
		yield return new WaitForSeconds(1);
		
		isAnimation = false;
		
		MonoBehaviour.Destroy(fc);
		MonoBehaviour.Destroy(fg);
		
		if(hasGold) {
			gameEntry.topBarGoldObject.GetComponent<TweenScale>().enabled = true;
			gameEntry.topBarGoldObject.GetComponent<TweenScale>().Reset();
		}
		
		gameEntry.topBarCashObject.GetComponent<TweenScale>().enabled = true;
		gameEntry.topBarCashObject.GetComponent<TweenScale>().Reset();
		
		topBarLogic.updateUserInfo();
		gameEntry.updateTopBar();
		gameEntry.updateData();
	}
	
	/// <summary>
	/// gameEntry is refreshed before the panel is destroyed, so its top bar and data reflect any
	/// reward collected.
	/// </summary>
	public void OnClose() {
		gameEntry.updateTopBar();
		gameEntry.updateData();
		Destroy(this.gameObject);
	}
}
