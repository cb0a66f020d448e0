/*
 * Shows the end-of-mission score screen and applies its rewards. Start takes the MissionReward
 * passed through LevelController, or builds one from the test fields, and rolls the chrisResource
 * drop. startInit then grants gold, cash, items and experience, saves, and parks the panels
 * off-screen. Six coroutines start together and run on fixed delays: they slide the panels back,
 * run the counters, fill the XP bar, and finally reveal the totals plus either a level-up popup or
 * the continue prompt. canClose gates OnClose, so leaving waits for downAnimation or, after a
 * level-up, for OnLevelupClosed.
 */
using UnityEngine;
using System.Collections;
using GameConfigure;
using System;
using System.Collections.Generic;

public class ScoreController : MonoBehaviour
{
	public UILabel missionTime;
	public UILabel kills;
	public UILabel headshots;
	public UISlider xpBar;
	public UISprite rankSprite;

	public GameObject rankGameObject;
	public GameObject missionTimeGameObject;
	public GameObject killsGameObject;
	public GameObject headshotsGameObject;
	public GameObject xpGameObject;
	public GameObject touchToContinueSprite;
	public UIRoot root;
	public GameObject downObject;
	public GameObject dividerObject;

	public UILabel levelSprite;

	public bool canClose;

	public UISprite missionSuccessOrFailSprite;

	/// <summary>
	/// Mission outcome for this screen; set in Start before startInit, which reads and adjusts it
	/// (exp is overwritten from the mission config).
	/// </summary>
	private MissionReward m;
	
	
	public ScoreSlotItem goldSlot;
	public ScoreSlotItem cashSlot;
	public ScoreSlotItem itemSlot;

	/// <summary>
	/// Filled in order hat, snow, tree, gingerbread by startInit; entries past the last nonzero
	/// kind are hidden, so the array needs at least as many entries as nonzero kinds.
	/// </summary>
	public ScoreSlotItem[] chrisSlot;	

	public UIGrid slotGrid;

	//--testParam
	public int testExp=200;
	public int testMissionTime=100;
	public int testKills=20;
	public int testHeadshots=10;
	public float testOriginalXpRate=0.3f;
	public float testAddedXpRate=0.3f;
	//--end
	
	//--audio  
	public AudioClip moveInClip;
	public AudioClip scoreClip;
	public AudioSource numAudioSource;
	public AudioClip levelUpClip;

	//-level
	public GameObject levelUpNotificationObject;

	//--animation
	private Vector3 missionTimeGameObjectPosition;
	private Vector3 killsGameObjectPosition;
	private Vector3 headshotsGameObjectPosition;
	private Vector3 xpGameObjectPosition;
	private Vector3 downObjectPosition;

	//-experience
	private float XPRate;
	private float originalXPRate;
	private int level;
	private int originalLevel;
	private bool hasLevelup;

	private Resource zombieKillAddResource;
	private Resource headshotAddResource;
	private Resource totalResource;


	public GameObject gloveSignObject;
	private bool hasShowExMissionReward;

	public ChrisResource chrisResource;
	public GameObject exMissionRewardObject;
	
	void Start ()
	{
		// transmitObject carries data between scenes; anything that is not a MissionReward gives
		// null here and falls back to the test values, so the scene can run on its own against the
		// first configured mission.
		m=LevelController.GetInstance().transmitObject as MissionReward;
		if(m==null)
		{
			m=new MissionReward();
			m.time=testMissionTime;
			m.kills=testKills;
			m.headshots=testHeadshots;
			m.exp=testExp;
			m.isSuccess=true;
			m.lostHP=0;
			m.mission=GameSetting.GetInstance().staticMissionContent.missions[0];
		}

		// The drop is rolled only for a successful mission when isChris is set; every other path
		// ends with an all-zero ChrisResource, so the += below adds nothing.
		if(m.isSuccess&&GameSetting.GetInstance().isChris)
		{
			int maxResourceCount;
			// Random.Range with int bounds excludes the upper bound, so Range(0,2) gives 0 or 1, a
			// one-in-two chance for the fourth constructor argument on boss missions.
			if(m.mission.type=="boss")
			{
				chrisResource=new ChrisResource(0,0,0,UnityEngine.Random.Range(0,2)==0?0:1);
				maxResourceCount=1;
			}
			else
			{
				// Range(0,11)==0 is a one-in-eleven chance; when it yields a hat, at most one
				// other kind is added, otherwise the cap is 0, 1 or 2 kinds.
				chrisResource=new ChrisResource(0,0,0,UnityEngine.Random.Range(0,11)==0?1:0);
				if(chrisResource.hat>0)
				{
					maxResourceCount=1;
				}
				else
				{
					maxResourceCount=UnityEngine.Random.Range(0,3);
				}
			}
			// Draws can hit a kind that is already set, which only overwrites its amount, so the
			// loop is capped at 20 tries. Example: cap 2, draws snow, snow, tree gives two kinds
			// after the third draw, and the loop breaks on the next check.
			for(int i=0;i<20;i++)
			{				
				// Counts kinds, not amounts: snow=3 and tree=1 count as 2.
				int getResourceCount=(chrisResource.gingerbread>0?1:0)+(chrisResource.snow>0?1:0)+(chrisResource.tree>0?1:0);
				if(getResourceCount>=maxResourceCount)
				{
					break;
				}
				switch(UnityEngine.Random.Range(0,3))
				{
					case 0:
						chrisResource.gingerbread=UnityEngine.Random.Range(1,4);
					break;
					case 1:
						chrisResource.snow=UnityEngine.Random.Range(1,4);
					break;
					case 2:
						chrisResource.tree=UnityEngine.Random.Range(1,4);
					break;
				}
			}	

			// Before the tutorials are over, the rolled drop is discarded and replaced by zero.
			if(GameSetting.GetInstance().isTutorialsOver)
			{
				GameSetting.GetInstance().playerConfiguration.hasPlayedInChris++;
				// The counter is incremented first, so the player's 1st, 3rd and 6th qualifying
				// plays replace whatever was rolled with a single hat.
				if(GameSetting.GetInstance().playerConfiguration.hasPlayedInChris==1||
					GameSetting.GetInstance().playerConfiguration.hasPlayedInChris==3||
					GameSetting.GetInstance().playerConfiguration.hasPlayedInChris==6)
				{
					chrisResource.hat=1;
					chrisResource.snow=chrisResource.tree=chrisResource.gingerbread=0;
				}
			}
			else
			{
				chrisResource=new ChrisResource(0,0,0,0);
			}
		}
		else
		{
			chrisResource=new ChrisResource(0,0,0,0);
		}

		Debug.Log ("chrisIndex:"+chrisResource.hat+"|"+chrisResource.snow+"|"+chrisResource.tree+"|"+chrisResource.gingerbread);
		// Adds this screen's drop to the player's stored total; it is persisted by the save in
		// startInit.
		GameSetting.GetInstance().playerConfiguration.chrisResource+=chrisResource;

		this.startInit();

		StartCoroutine(moveMissionTime());
		StartCoroutine(moveKills());
		StartCoroutine(moveHeadshots());
		StartCoroutine(moveXp());
		StartCoroutine(wordAnimation());
		StartCoroutine(downAnimation());

		// Frees and shows the cursor so the player can click through the score screen.
		Screen.lockCursor=false;
		Screen.showCursor=true;

		GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper=false;
	}
	
	void Update ()
	{
		// Escape routes through OnClose, so it does nothing until canClose is set.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnClose();
		}
	}

	void startInit()
	{
		// Experience always comes from the mission config; rank D then zeroes it and counts a
		// failure.
		m.exp=m.mission.exp;
		if(m.rank==MissionReward.Rank.D) {
			m.exp=(int)(m.mission.exp*0f);
			GameSetting.GetInstance().failTimes++;
		} else {
		}

		// Reports the mission name and rank to analytics, then reports completion or failure to
		// DCLevels.
		ThirdPartUtil.CountlyEvent("MISSION",m.mission.missionName,m.rank.ToString());

		if(m.isSuccess)
		{
			DCLevels.complete(m.mission.missionName);
		}
		else
		{
			DCLevels.fail(m.mission.missionName,null);
		}
			

		Debug.Log("ThirdPartUtil.CountlyEvent:"+m.mission.missionName +" "+ m.rank.ToString());
		// Base reward scaled by rank: S 1.5, A 1.2, B 1.1, C 1, D 0. Rank S also records a
		// daily-task entry.
		Resource missionResource=new Resource(m.mission.gold,m.mission.cash);
		if(m.rank==MissionReward.Rank.S) {
			missionResource*=1.5f;
			GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.GETS);
		} else if (m.rank==MissionReward.Rank.A) {
			missionResource*=1.2f;
		} else if(m.rank==MissionReward.Rank.B) {
			missionResource*=1.1f;
		} else if(m.rank==MissionReward.Rank.C) {
			missionResource*=1f;
		} else if(m.rank==MissionReward.Rank.D) {
			missionResource*=0f;
		}
		if(m.isSuccess&&m.mission.type=="protect")
		{
			GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.COMPELETE_PROTECT_MISSION);
		}

		// For every rank but D, gold is reset to the unscaled mission gold, so only cash keeps the
		// rank bonus. Example: gold 100, cash 20 at rank S gives gold 100, cash 30.
		if(m.rank!=MissionReward.Rank.D)
		{
			missionResource.gold=m.mission.gold;
		}
		//Just Show
		Debug.Log("missionResouce:"+missionResource.gold+"head:"+headshotAddResource.gold+" zombieKillAddResource:"+zombieKillAddResource.gold);
		if(m.isSuccess)
		{
			GameSetting.GetInstance().completeMission(m.mission);
		}
			
		// Kill rewards come straight from the MissionReward; headshots pay cash only.
		zombieKillAddResource=m.resource;
		headshotAddResource=new Resource(0,m.headshotCash);
		// Each gain is reported with the balance it would reach if the parts were added in this
		// order: kills, headshots, then mission, each on top of the previous ones.
		DCCoin.gain("zombieKillAddResource","gold",zombieKillAddResource.gold,GameSetting.GetInstance().playerConfiguration.resource.gold+zombieKillAddResource.gold);
		DCCoin.gain("zombieKillAddResource","cash",zombieKillAddResource.cash,GameSetting.GetInstance().playerConfiguration.resource.cash+zombieKillAddResource.cash);
		DCCoin.gain("headshotAddResource","gold",headshotAddResource.gold,GameSetting.GetInstance().playerConfiguration.resource.gold+zombieKillAddResource.gold+headshotAddResource.gold);
		DCCoin.gain("headshotAddResource","cash",headshotAddResource.cash,GameSetting.GetInstance().playerConfiguration.resource.cash+zombieKillAddResource.cash+headshotAddResource.cash);
		DCCoin.gain("missionResouce","gold",missionResource.gold,GameSetting.GetInstance().playerConfiguration.resource.gold+zombieKillAddResource.gold+headshotAddResource.gold+missionResource.gold);
		DCCoin.gain("missionResouce","cash",missionResource.cash,GameSetting.GetInstance().playerConfiguration.resource.cash+zombieKillAddResource.cash+headshotAddResource.cash+missionResource.cash);
		
		// totalResource is what the gold and cash counters finally show. Only the mission part is
		// added to the player's resources at this point.
		totalResource=missionResource+zombieKillAddResource+headshotAddResource;
		GameSetting.GetInstance().playerConfiguration.resource+=missionResource;

		//Slot
		if(totalResource.cash>0)
		{
			// The counter starts at the mission part and later counts up to the total in
			// downAnimation; a currency whose total is 0 gets no slot.
			cashSlot.label.GetComponent<WordCountAnimation>().startNum=missionResource.cash;	
		}
		else
		{
			cashSlot.gameObject.SetActive(false);
		}
		if(totalResource.gold>0)
		{
			goldSlot.label.GetComponent<WordCountAnimation>().startNum=missionResource.gold;
		}
		else
		{
			goldSlot.gameObject.SetActive(false);
		}

		// Repositioning after hiding slots closes the gaps left in the grid.
		slotGrid.Reposition();
		//BonusItem
		if(m.mission.reward_item_num>0&&m.rank!=MissionReward.Rank.D)
		{

			// The bonus item is shown and granted only for a nonzero item count and a rank other
			// than D.
			itemSlot.label.text=m.mission.reward_item_num.ToString();
			
			WeaponConfiguration.ShopItem shopItem=GameSetting.GetInstance().GetItemWithId(m.mission.reward_item_id);
			
			itemSlot.sprite.spriteName=shopItem.altasName;
			itemSlot.sprite.MakePixelPerfect();
			itemSlot.label.text=m.mission.reward_item_num.ToString();

			GameSetting.GetInstance().rewardItems(shopItem, m.mission.reward_item_num);
		}
		else
		{
			itemSlot.gameObject.SetActive(false);
		}

		// tSlotIndex is the next free slot, so only the nonzero kinds are packed to the front.
		int tSlotIndex=0;
		if(chrisResource.hat>0)
		{
			chrisSlot[tSlotIndex].label.text=chrisResource.hat.ToString();
			chrisSlot[tSlotIndex].sprite.spriteName="hat";
			tSlotIndex++;
		}
		if(chrisResource.snow>0)
		{
			chrisSlot[tSlotIndex].label.text=chrisResource.snow.ToString();
			chrisSlot[tSlotIndex].sprite.spriteName="snow";
			tSlotIndex++;
		}
		if(chrisResource.tree>0)
		{
			chrisSlot[tSlotIndex].label.text=chrisResource.tree.ToString();
			chrisSlot[tSlotIndex].sprite.spriteName="tree";
			tSlotIndex++;
		}
		if(chrisResource.gingerbread>0)
		{
			chrisSlot[tSlotIndex].label.text=chrisResource.gingerbread.ToString();
			chrisSlot[tSlotIndex].sprite.spriteName="gingerbread";
			tSlotIndex++;
		}
		for(int i=tSlotIndex;i<chrisSlot.Length;i++)
		{
			chrisSlot[i].gameObject.SetActive(false);
		}

		if (m.isSuccess) {
			missionSuccessOrFailSprite.spriteName="score_mission_success";			
		} else {
			missionSuccessOrFailSprite.spriteName="score_mission_failed";		
		}
		
		slotGrid.Reposition();
		rankSprite.spriteName="score_"+m.rank.ToString();

		missionSuccessOrFailSprite.MakePixelPerfect();

		// Level and in-level rate are read before and after adding experience; the difference
		// drives the XP bar and the level-up popup.
		originalXPRate=GameSetting.GetInstance().playerConfiguration.GetLevelRate();
		originalLevel=GameSetting.GetInstance().playerConfiguration.GetLevel();
		GameSetting.GetInstance().playerConfiguration.experience+=m.exp;
		XPRate=GameSetting.GetInstance().playerConfiguration.GetLevelRate();
		level=GameSetting.GetInstance().playerConfiguration.GetLevel();
		if(originalLevel<level)
		{
			// On a level-up, transmitObject, which brought the MissionReward in, is replaced with
			// checkNewWeapon's result for the next scene.
			LevelController.GetInstance().transmitObject=GameSetting.GetInstance().checkNewWeapon(originalLevel,level);
			hasLevelup=true;
		}
		else
		{
			hasLevelup=false;
		}

		Debug.Log("originalXPRate:"+originalXPRate+" "+XPRate+" "+GameSetting.GetInstance().playerConfiguration.experience+" "+originalLevel);
		// Horizontal offset that puts the panels off the left edge: half the UI width plus 450.
		float yA = -root.GetFixedWidth()/2.0f-450.0f;
		
		//Record Animation Point
		missionTimeGameObjectPosition=missionTimeGameObject.transform.position;
		killsGameObjectPosition=killsGameObject.transform.position;
		headshotsGameObjectPosition=headshotsGameObject.transform.position;
		xpGameObjectPosition=xpGameObject.transform.position;
		downObjectPosition=downObject.transform.position;


		// Parks the lower block at the bottom edge; downAnimation moves it back to its recorded
		// position.
		downObject.transform.localPosition=new Vector3(0,-root.manualHeight/2,0);

		// The bar starts at the old in-level rate so moveXp can animate the gain from there.
		xpBar.sliderValue=originalXPRate;
		xpBar.GetComponent<SlideBarValueAnimation>().startValue=originalXPRate;

		levelSprite.gameObject.SetActive(false);
		levelSprite.text="Lv."+level;


		// Saves after all rewards, experience and the drop have been applied.
		GameSetting.GetInstance().save();
		//Set Default Point
		missionTimeGameObject.transform.localPosition=new Vector3(yA,missionTimeGameObject.transform.localPosition.y,missionTimeGameObject.transform.localPosition.z);
		killsGameObject.transform.localPosition=new Vector3(yA,killsGameObject.transform.localPosition.y,killsGameObject.transform.localPosition.z);
		headshotsGameObject.transform.localPosition=new Vector3(yA,headshotsGameObject.transform.localPosition.y,headshotsGameObject.transform.localPosition.z);
		xpGameObject.transform.localPosition=new Vector3(yA,xpGameObject.transform.localPosition.y,xpGameObject.transform.localPosition.z);
	
		missionTime.GetComponent<WordCountAnimation>().endNum=m.time;
		kills.GetComponent<WordCountAnimation>().endNum=m.kills;
		headshots.GetComponent<WordCountAnimation>().endNum=m.headshots;
	}

	/// <summary>
	/// Panels enter at 0.5, 0.6, 0.7 and 0.8 s. Each slides for 0.15 s, and its counter starts 0.3
	/// s after the slide begins.
	/// </summary>
	IEnumerator moveMissionTime ()
	{
	
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(missionTimeGameObject, missionTimeGameObjectPosition, 0.15f);	
		NGUITools.PlaySound(moveInClip);
		yield return new WaitForSeconds(0.3f);
		missionTime.GetComponent<WordCountAnimation>().startAnimation=true;
	}


	IEnumerator moveKills ()
	{
		
		yield return new WaitForSeconds(0.6f);
		iTween.MoveTo(killsGameObject, killsGameObjectPosition, 0.15f);	
		NGUITools.PlaySound(moveInClip);
		yield return new WaitForSeconds(0.3f);
		kills.GetComponent<WordCountAnimation>().startAnimation=true;
	}

	IEnumerator moveHeadshots ()
	{
		
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(headshotsGameObject, headshotsGameObjectPosition, 0.15f);	
		NGUITools.PlaySound(moveInClip);
		yield return new WaitForSeconds(0.3f);
		headshots.GetComponent<WordCountAnimation>().startAnimation=true;
	}

	IEnumerator moveXp ()
	{
	
		yield return new WaitForSeconds(0.8f);
		
		iTween.MoveTo(xpGameObject, xpGameObjectPosition, 0.15f);	
		NGUITools.PlaySound(moveInClip);
		yield return new WaitForSeconds(0.3f);
		// Adds whole levels gained to the new rate. Example: 0.3 at level 4 going to 0.2 at level
		// 5 gives an end value of 1.2.
		xpBar.GetComponent<SlideBarValueAnimation>().endValue=XPRate+level-originalLevel;

		var xpBarTime=xpBar.GetComponent<SlideBarValueAnimation>().endValue-xpBar.GetComponent<SlideBarValueAnimation>().startValue;
		
		// Half a second per full bar of progress: (1.2 - 0.3) / 2 = 0.45 s. The level label
		// appears once this time has passed.
		xpBarTime/=2;
		
		xpBar.GetComponent<SlideBarValueAnimation>().duration=xpBarTime;
		xpBar.GetComponent<SlideBarValueAnimation>().startAnimation=true;
		
		yield return new WaitForSeconds(xpBarTime);
		levelSprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// Starts at 2.5 s, after the rank appears at 2 s. The lower block moves in, kills and
	/// headshots fade for 1 s, then the totals count up and the close path is decided.
	/// </summary>
	IEnumerator downAnimation ()
	{
	
		yield return new WaitForSeconds(2.5f);
		dividerObject.SetActive(true);
		

		iTween.MoveTo(downObject, downObjectPosition, 0.3f);
		
		yield return new WaitForSeconds(0.3f);
		
		
	
		kills.GetComponent<TweenAlpha>().enabled=true;
		headshots.GetComponent<TweenAlpha>().enabled=true;
		yield return new WaitForSeconds(1f);
		kills.GetComponent<TweenAlpha>().enabled=false;
		headshots.GetComponent<TweenAlpha>().enabled=false;

		// Slots hidden in startInit stay hidden, so only currencies with a nonzero total count up.
		if(goldSlot.gameObject.activeSelf)
		{
			goldSlot.label.gameObject.GetComponent<WordCountAnimation>().endNum=totalResource.gold;
			goldSlot.label.gameObject.GetComponent<WordCountAnimation>().startAnimation=true;	
		}

		if(cashSlot.gameObject.activeSelf)
		{
			cashSlot.label.gameObject.GetComponent<WordCountAnimation>().endNum=totalResource.cash;
			cashSlot.label.gameObject.GetComponent<WordCountAnimation>().startAnimation=true;	
		}


		// The glove badge is shown only for a known equipped glove. Its sprite is set only for the
		// three listed ids; any other id keeps the existing sprite.
		WeaponConfiguration.Glove glove=GameSetting.GetInstance().gloveWithId(GameSetting.GetInstance().playerConfiguration.glove.itemId);
		if(glove!=null)
		{
			gloveSignObject.SetActive(true);
			
			if(glove.id=="400001")
			{
				gloveSignObject.GetComponent<UISprite>().spriteName="glove30";
			}

			if(glove.id=="400002")
			{
				gloveSignObject.GetComponent<UISprite>().spriteName="glove50";
			}

			if(glove.id=="400003")
			{
				gloveSignObject.GetComponent<UISprite>().spriteName="glove100";
			}
		}
		else
		{
			 gloveSignObject.SetActive(false);
		}

		touchToContinueSprite.SetActive(true);

		
		// Without a level-up, or when the award table has no more than originalLevel entries,
		// closing is allowed at once and no level-up award is given.
		if(!hasLevelup||GameSetting.GetInstance().levelupAwardConfiguration.levelupAwards.Length<=originalLevel)
		{
			canClose=true;
			// The extra reward panel appears only while timeOfExMissionReward is under 8, after
			// the tutorials, on success, and when showExMissionReward is set; OnLevelupClosed
			// applies the same test.
			if(GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward<8
			   &&GameSetting.GetInstance().isTutorialsOver
			   &&m.isSuccess)
			{
				Debug.Log("GameSetting.GetInstance().showExMissionReward:"+GameSetting.GetInstance().showExMissionReward);
				if(GameSetting.GetInstance().showExMissionReward)
				{
					exMissionRewardObject.SetActive(true);
				}
			}
		}
		else
		{

			levelUpNotificationObject.gameObject.SetActive(true);

			// The award index is originalLevel - 1, clamped at 0. Example: going from level 3 to 4
			// uses levelupAwards[2].
			int tLevel=originalLevel-1;
			if(tLevel<0)
			{
				tLevel=0;
			}
			levelUpNotificationObject.GetComponent<LevelupController>().award=GameSetting.GetInstance().levelupAwardConfiguration.levelupAwards[tLevel];
			levelUpNotificationObject.GetComponent<LevelupController>().scoreControllerGameObject=this.gameObject;
			levelUpNotificationObject.GetComponent<LevelupController>().updateData();

			// The award is granted as the popup opens. canClose stays false on this path until
			// OnLevelupClosed runs.
			GameSetting.GetInstance().rewardItems(levelUpNotificationObject.GetComponent<LevelupController>().award.item, levelUpNotificationObject.GetComponent<LevelupController>().award.itemNum);
			GameSetting.GetInstance().addResource(new Resource(levelUpNotificationObject.GetComponent<LevelupController>().award.gold,levelUpNotificationObject.GetComponent<LevelupController>().award.cash));

			NGUITools.PlaySound(levelUpClip);
		}
		
	}

	/// <summary>
	/// Reveals the rank at 2 s and plays the score sound 0.3 s later.
	/// </summary>
	IEnumerator wordAnimation ()
	{
		
		yield return new WaitForSeconds(2f);
		rankGameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		NGUITools.PlaySound(scoreClip);
	}

	/// <summary>
	/// Re-enables closing after the level-up popup and may show the extra reward panel.
	/// </summary>
	public void OnLevelupClosed()
	{
		
		canClose=true;
		if(m.isSuccess&&GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward<8
		   &&GameSetting.GetInstance().isTutorialsOver
		   &&GameSetting.GetInstance().showExMissionReward)
		{
			exMissionRewardObject.SetActive(true);
		}
	}

	/// <summary>
	/// Loads the GamePanel scene through LevelController; ignored until canClose is true.
	/// </summary>
	public void OnClose ()
	{
		if(!canClose)
		{
			return;
		}
		Debug.Log("OnClose");
		LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
	}

}
