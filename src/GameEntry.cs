/*
 * Runs the main map scene. Start reads the shared GameSetting singleton to set sound, lay out the
 * mission buttons and choose which badges and popups appear. The public On... handlers are wired
 * to UI buttons and either load another scene through LevelController or clone a popup prefab
 * under a parent transform. Story mission buttons come from GenerateStory, which picks a few open
 * missions, stores each one's map position in playerConfiguration.missionInfoList through
 * GetMissionPosition and AddMissionPosition, and then saves. Update polls every frame for the
 * Escape key, for a press-and-hold timer on the rate button and for the online reward countdown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class GameEntry: MonoBehaviour{

    static bool isShowAd=true;
	/// <summary>
	/// Seconds the rate button must stay pressed, counted in Update through giftOpenTimer, before
	/// OpenGiftDialog runs.
	/// </summary>
	private const float OpenTrigger = 4;
	/// <summary>
	/// Its GetFixedWidth sets the horizontal range in which GenerateStory places mission buttons
	/// that have no saved position.
	/// </summary>
	public UIRoot root;			
	
	/// <summary>
	/// Toggled by OnDebug, which shows or hides debugMissionGameObject to match.
	/// </summary>
	public bool debugMission=false;
	/// <summary>
	/// Prefab cloned once per static mission by generateDebugStory; it must carry a DebugMapButton
	/// component.
	/// </summary>
	public GameObject mapButton;
	public Transform mapButtonPanel;
	public GameObject killAllMapButton;
	public GameObject protectMapButton;
	public GameObject bossMapButton;
	public GameObject timeLimitMapButton;
	
	
	public GameObject debugMissionGameObject;
	public Transform debugMapButtonPanel;
	
	public GameObject missionInfoObject;
	public Transform missionInfoParent;
		
	public TopBarLogic topBarLogic;
	public NewWeaponNotification newWeaponNotification;
	public UISprite newSprite;
	
	public GameObject spinnerBtn;
	public GameObject bankBtn;
	public GameObject tvBtn;
    public GameObject goldenBarBtn;
	
	public bool canGoBack=true;
	
	public GameObject clickMask;	
	public GameObject fromFirstLoadObject;
	
	public GameObject vungleButton;
	public GameObject vungleGold;
	public GameObject vungleGoldFlyObject;
	public GameObject vungleGoldWord;
	
	public GameObject topBarGoldObject;
	public GameObject topBarCashObject;
	
	public GameObject spinnerNewSignObject;
	
	public GameObject ratePopupObject;
	
	
	public GameObject specialOffObject;
	public Transform specialOffParent;
	public GameObject specialOffBtn;

	
	
	public GameObject dailyTaskObject;
	public GameObject dailyTaskBtn;
	
	public GameObject onlineRewardObject;
	public GameObject onlineRewardBtn;
	

	
	public GameObject failRecommendObject;	
	
	public GameObject luckOfMoneyGameObject;	
	
	public GameObject endlessSniperMissionGameObject;
	
	public GameObject cnWeaponRecommendPopupGameObject;
	public GameObject bigPackPopupGameObject;
	
	public GameObject oneMaoPopupGameObject;
	
	public GameObject chrisObject;
	public GameObject[] chrisSigns;
	
	public GameObject mm201501Pack;
	
	public GameObject v53UpdateCompensatic;
	public GameObject v90UpdateCompensatic;
	
	
	
	public GameObject dailyRewardObject;
	
	public GameObject akFailRecommend;
	
	
	
	/// <summary>
	/// Set by OnPressRateBtn and cleared by OnReleaseRateBtn or when the hold time runs out; while
	/// it is true, Update adds frame time to giftOpenTimer.
	/// </summary>
	bool  startOpenTimer=false;
	/// <summary>
	/// Set once the gift dialog has opened from a long press, so that ClickRate returns early
	/// instead of opening the rate page as well.
	/// </summary>
	bool isOpenSuccess=false;

	float giftOpenTimer=0;

	// Use this for initialization
	void Start () {
        DCAccount.setLevel(GameSetting.GetInstance().playerConfiguration.GetLevel());
        bool hasBankPop = false;
        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            NGUITools.soundVolume = 1;
		} else {
			NGUITools.soundVolume = 0;
		}

        GameSetting.GetInstance().checkTime();
        generateDebugStory();
		Screen.lockCursor = false;
		Screen.showCursor=true;

        bool isShowAd = true;

        if (GameSetting.GetInstance().notShowAdThisSession)
        {
            isShowAd = true;
            fromFirstLoadObject.SetActive(true);
        }
        else {
            isShowAd = false;
        }
        
        // Cleared right after being read, so fromFirstLoadObject is shown only on the first map
        // entry after the flag was set.
        GameSetting.GetInstance().notShowAdThisSession = false;
		
		// All reward and offer buttons start hidden; only the branch below for a finished tutorial
		// turns them on again.
		vungleButton.SetActive(false);
		vungleGold.SetActive(false);
		specialOffBtn.SetActive(false);
		
		
		
		dailyTaskBtn.SetActive(false);
		
		onlineRewardBtn.SetActive(false);
		
		// tutorialsState picks one of three layouts: above 48, the full story map with reward
		// buttons; 15 or less, a single button for tutorial mission 0; 16 to 48, a single button
		// for tutorial mission 1. Both tutorial buttons reuse the killAll prefab and sit at the
		// panel centre.
		if (GameSetting.GetInstance().playerConfiguration.tutorialsState > 48) {
			GenerateStory();
			
			// The special offer button needs at least 10 completed missions, and popups must not
			// be disabled.
			if( GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 10){
				if(!GameSetting.GetInstance().disablePop){
					specialOffBtn.SetActive(true);
				}
			}
			
			if(!GameSetting.GetInstance().dailyTaskController.isAllCollect()){
				dailyTaskBtn.SetActive(true);
			}		
			
			
			onlineRewardBtn.SetActive(true);
			// The scale tween pulses the daily task button while a finished task still has an
			// uncollected reward.
			if(GameSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
			{
				dailyTaskBtn.GetComponent<TweenScale>().enabled = true;
			}else {
				dailyTaskBtn.GetComponent<TweenScale>().enabled = false;
			}
			
			// Update repeats this check every frame. When the tween stops, the rotation is set
			// back to identity so the button does not stay tilted at the angle where the tween
			// left it.
			if(CountdownTimer.IsEnd()){
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
			}else {
				onlineRewardBtn.transform.localRotation = Quaternion.identity;
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
			}
		}else if(GameSetting.GetInstance().playerConfiguration.tutorialsState <= 15){
			
			isShowAd = false;
			
			GameObject obj = null;
			obj = UnityEngine.Object.Instantiate (killAllMapButton) as GameObject;
			obj.name = "Tutorials_Story_0";
			obj.transform.parent = mapButtonPanel;
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = new Vector3 (0, 0, -1);
			obj.GetComponent<MapButton>().missionIndex = 0;
			
		}else {
			isShowAd = false;
			
			GameObject obj=null;
			obj = UnityEngine.Object.Instantiate(killAllMapButton) as GameObject;
			obj.name = "Tutorials_Story_1";
			obj.transform.parent = mapButtonPanel;
			obj.transform.localScale = new Vector3(1f,1f,1f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = new Vector3(0,0,-1);			
			obj.GetComponent<MapButton>().missionIndex=1;
		}
		
		// A UserWeapon handed over from the previous scene through transmitObject opens the new
		// weapon popup. transmitObject is cleared only when the popup is actually shown, and
		// hasBankPop then keeps the Chris tutorial below from starting.
		if (LevelController.GetInstance ().transmitObject != null && LevelController.GetInstance ().transmitObject is UserWeapon) {
	            if (!GameSetting.GetInstance().disablePop)
	            {
			        hasBankPop = true;
	                newWeaponNotification.gameEntry = this;
	                newWeaponNotification.setWeaponInfo((UserWeapon)LevelController.GetInstance().transmitObject);
	                newWeaponNotification.gameObject.SetActive(true);
	                LevelController.GetInstance().transmitObject = null;

	                isShowAd = false;
	            }
		}else {
            bool hasToShutBobOff = false;
			
			
			// hasBankPop is set even when disablePop keeps the special offer hidden, so the Chris
			// tutorial is still blocked on this visit.
			if(!hasToShutBobOff && GameSetting.GetInstance().needPopupSpecialOff && GameSetting.GetInstance().isTutorialsOver){
                if (!GameSetting.GetInstance().disablePop)
                {
					OnSpecialOff();
				}
				hasBankPop=true;
				
				
				
			}
			
		}
		
		// The new sprite follows hasNewWeapon, and the spinner sign shows only while free spins
		// remain.
		if(GameSetting.GetInstance().hasNewWeapon()){
			newSprite.gameObject.SetActive(true);
		}else {
			newSprite.gameObject.SetActive(false);
		}
		
		if(GameSetting.GetInstance().playerConfiguration.freeSpinCount > 0){
			spinnerNewSignObject.SetActive(true);
		}else {
			spinnerNewSignObject.SetActive(false);
		}
		
		if (!GameSetting.GetInstance().disablePop) {
			checkFailRecommend();
		}
		
		// Offered on a visit with exactly 2 completed missions. hasPopBigPack is set whether or
		// not disablePop hid the popup, so it is not offered again while that flag stays true.
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState > 48 && GameSetting.GetInstance().playerConfiguration.completeMissionsCount == 2 && !GameSetting.GetInstance().hasPopBigPack)
		{
            if (!GameSetting.GetInstance().disablePop)
            {
			    OnShowBigPack();
            }
			GameSetting.GetInstance().hasPopBigPack=true;
		}

		// Granted at most once. hasRecieveV90Update is set and saved even when disablePop
		// suppresses the popup.
		if (GameSetting.GetInstance ().isTutorialsOver && 
			GameSetting.GetInstance ().playerConfiguration.canRecieveV90Update &&
			!GameSetting.GetInstance ().playerConfiguration.hasRecieveV90Update &&
			GameSetting.GetInstance ().isChris) {
            if (!GameSetting.GetInstance().disablePop)
            {
				v90UpdateCompensatic.SetActive(true);
            }
			GameSetting.GetInstance ().playerConfiguration.hasRecieveV90Update = true;
			GameSetting.GetInstance().save();
			hasBankPop = true;
		}


		// The Chris tutorial starts only when no other popup claimed this visit (hasBankPop
		// false), isChris is on, the level is above 1 and chrisTutorialsState is 3 or less.
		// Otherwise a state of 3 or less is reset to 0, and higher states are left alone.
		if (!hasBankPop && GameSetting.GetInstance().isChris && GameSetting.GetInstance ().playerConfiguration.GetLevel () > 1 
			&& GameSetting.GetInstance ().playerConfiguration.chrisTutorialsState <= 3) {
			GameSetting.GetInstance ().playerConfiguration.chrisTutorialsState = 1;
			GameObject.Find ("PlayerTutorials").GetComponent<PlayerTutorialsController> ().ShowChris ();
			Debug.Log ("ShowChris");
		}else if(GameSetting.GetInstance ().playerConfiguration.chrisTutorialsState <= 3){
			GameSetting.GetInstance ().playerConfiguration.chrisTutorialsState = 0;
		}
		
		// chrisObject and every entry of chrisSigns follow isChris together.
		if(GameSetting.GetInstance().isChris){
			chrisObject.SetActive(true);
			foreach(GameObject chrisSign in chrisSigns){
				chrisSign.SetActive(true);
			}
		}else {
			chrisObject.SetActive(false);
			foreach(GameObject chrisSign in chrisSigns){
				chrisSign.SetActive(false);
			}
		}

        Debug.Log("GameSetting.GetInstance().dayOfDailyReward:" + GameSetting.GetInstance().dayOfDailyReward);

		// The daily reward panel needs dayOfDailyReward from 1 to 7, a finished tutorial, more
		// than 3 completed missions and popups enabled; updateInfo fills it after it is activated.
		if(GameSetting.GetInstance().dayOfDailyReward > 0 && GameSetting.GetInstance().dayOfDailyReward <= 7 && GameSetting.GetInstance().isTutorialsOver &&
			GameSetting.GetInstance ().playerConfiguration.completeMissionsCount >3 && !GameSetting.GetInstance().disablePop){
			dailyRewardObject.SetActive(true);
			dailyRewardObject.GetComponent<DailyRewardViewController>().updateInfo();
		}
    }

	bool checkCNWeaponRecommend ()
	{
        return false;
	}
	
	bool checkOneMao(){
		// Returns false at once unless IMSI equals one of the three listed strings.
		if (GameSetting.GetInstance ().IMSI != "MM" && GameSetting.GetInstance ().IMSI != "UNICOM" && GameSetting.GetInstance ().IMSI != "CM") {
			return false;
		}
		// Returns true only when it opens the popup, which requires that the pack has not been
		// bought and that hasShowOneMaoRecommend is still false; it then sets that flag, so the
		// popup opens at most once while the flag holds.
		if (!GameSetting.GetInstance ().playerConfiguration.hasBuyOneMaoPack &&
			!GameSetting.GetInstance ().hasShowOneMaoRecommend ) {
			OnShowOneMao();
			GameSetting.GetInstance().hasShowOneMaoRecommend = true;
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape leaves the app only when the top bar allows going back and the tutorial is over.
		// Settings are saved before ThirdPartUtil.OnExit so progress is kept.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(topBarLogic.canGoBack()){
				if(GameSetting.GetInstance().isTutorialsOver){		
					GameSetting.GetInstance().save();
					ThirdPartUtil.OnExit();
				}
			}
		}
		
		// At 60 frames per second, a 4 second hold adds up about 240 steps of roughly 0.0167 s
		// before the dialog opens. The timer and flag are reset first, so it fires once per press.
		if(startOpenTimer){
			giftOpenTimer+=Time.deltaTime;
			if(giftOpenTimer>=OpenTrigger){
				giftOpenTimer=0;
				startOpenTimer=false;
				
				OpenGiftDialog();
			}
		}
		// Checked every frame so the rotation tween starts as soon as the online reward countdown
		// ends, even if the map stays open.
		if(CountdownTimer.IsEnd()){
			onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
		}else {
			onlineRewardBtn.transform.localRotation = Quaternion.identity;
			onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
		}
	}
	
	/// <summary>
	/// Handlers that use loadLevelAsync also show the top bar's loading indicator; OnCasinoTable
	/// loads synchronously and shows none.
	/// </summary>
	public void OnEquipManager(){	
		LevelController.GetInstance().loadLevelAsync("Equip");
        topBarLogic.showLoading();
	}
	
	public void OnWeaponManager(){
		LevelController.GetInstance().loadLevelAsync("weapon");
        topBarLogic.showLoading();
	}
	
	public void OnTools(){
		LevelController.GetInstance().loadLevelAsync("propsManager");
        topBarLogic.showLoading();
	}
	public void OnSlot(){
		LevelController.GetInstance().loadLevelAsync("slot");
        topBarLogic.showLoading();
	}
	public void OnCasinoTable () {
		LevelController.GetInstance().loadLevel("CasinoTable");
	}
	
	public void OnShop(){
		LevelController.GetInstance().loadLevelAsync("shop");
        topBarLogic.showLoading();

        
	}
	
	/// <summary>
	/// Builds one DebugMapButton for each entry in staticMissionContent.missions and gives it the
	/// entry's array position as missionIndex.
	/// </summary>
	public void generateDebugStory(){		
		StaticMissionContent.Mission[] db_missions = GameSetting.GetInstance().staticMissionContent.missions;
		int i=0;
		foreach(StaticMissionContent.Mission m in db_missions){
			int missionIndex=i;
			
			// x is -100 for even i and +100 for odd i. y is -(i/2-3)*30 with integer division, so
			// i=0 and 1 get 90, i=2 and 3 get 60, and i=8 gets -30.
			Vector3 pearPosition=new Vector3((i%2*2 - 1)*100, -(i/2 - 3)*30, -1);
			
			GameObject obj=null;
			obj = UnityEngine.Object.Instantiate(this.mapButton) as GameObject;
			obj.GetComponent<DebugMapButton>().missionIndex=missionIndex;
			obj.transform.parent = debugMapButtonPanel;
			obj.transform.localPosition = pearPosition;
			obj.transform.localScale = new Vector3(1f,1f,1f);
			i++;
		}
		// Reposition runs once, after every button is parented, so the grid lays out the whole
		// set.
		debugMapButtonPanel.gameObject.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Picks how many story missions to show, chooses their indices, gives each a saved or new
	/// random position, clones the prefab that matches the mission type, and saves GameSetting so
	/// new positions persist.
	/// </summary>
	public void GenerateStory(){
		
		RefreshMissionPosition();
		
		// A true entry in missionPrecess keeps that mission off the map. Counting and selection
		// both start at index 2, which leaves 0 and 1 to the tutorial buttons that Start creates.
		bool[] disable_missions=GameSetting.GetInstance().playerConfiguration.missionPrecess;
		int disableCount=0;
		for(int i=2;i<disable_missions.Length;i++){
			if(disable_missions[i]==true){
				disableCount++;
			}
		}
		
		// 2 plus the whole part of 4*disableCount/Length. Example: Length 20 with 5 true entries
		// gives 5/20*4 = 1, so 3 buttons. No true entries gives 1, and 4 or more true entries
		// raise the count to at least 3. Because disableCount is at most Length-2, the fraction
		// stays below 4, so the count never exceeds 5.
		int gen_num=2+(int)((float)disableCount/((float)disable_missions.Length)*4);
		
		if(disableCount==0){
			gen_num=1;
		}
		if(disableCount>=4 && gen_num <=3){
			gen_num=3;
		}
		
		
		Debug.Log("num:"+gen_num);
		// A slot value of -1 means unfilled. The next loop fills slots with the lowest false
		// entries from 2 upward and stops once gen_num slots are filled.
		int[] missionIndex_list=new int[gen_num];
		for(int i=0;i<gen_num;i++){
			missionIndex_list[i]=-1;
		}
		int index=0;
		for(int i=2;i<disable_missions.Length;i++){
			if(disable_missions[i]==false){
				missionIndex_list[index]=i;
				index++;
				if(index>=gen_num){
					break;
				}
			}
		}

		// Unfilled slots remain when fewer than gen_num missions are open. Each one takes an index
		// from missionInfoList that is not already in the list, and because the loop has no break,
		// the last such entry wins. If there is none, it draws a random index from 100 to 144,
		// because the int Range excludes its maximum, and draws again until it differs from every
		// other slot.
		for(int i=0;i<gen_num;i++){
			if(missionIndex_list[i]<0){
				bool hasFound=false;
				
				
				foreach(PlayerConfiguration.MissionInfo mi in GameSetting.GetInstance().playerConfiguration.missionInfoList){
					bool canAdd=true;
					for(int m=0;m<gen_num;m++){
						// The > 0 test skips slots that still hold -1 when checking for
						// duplicates.
						if(missionIndex_list[m]==mi.index && missionIndex_list[m] > 0){
							canAdd=false;
						}
					}
					
					if(canAdd){
						missionIndex_list[i]=mi.index;
						hasFound=true;
					}
				}
				
				if(!hasFound){					
					bool loop=false;
					do{
						missionIndex_list[i]=UnityEngine.Random.Range(100,145);
						loop=false;
						for(int num=0;num<gen_num;num++){
							if(num!=i && missionIndex_list[num]==missionIndex_list[i]){
								loop=true;
								break;
							}
						}
					}while(loop);
				}
				
			}
		}

		for(int i=0;i<gen_num;i++){
			Vector2 pearPosition=GetMissionPosition(missionIndex_list[i]);
			
			
			// A saved x of 0 counts as no position, because GetMissionPosition returns
			// Vector2.zero for unknown indices.
			if(pearPosition.x==0){
				// Draws x within ±(fixed width/2 − 30) and an integer y from -120 to 149, and
				// retries until the point is more than PEAR_RANGE from every other chosen mission
				// that has a saved position and from the spinner, bank, tv, golden bar, endless
				// sniper and Chris objects. Missions placed earlier in this loop already count,
				// because AddMissionPosition stored them.
				while(true){
					float maxRange=(root.GetFixedWidth()/2-30);
					pearPosition=new Vector2(UnityEngine.Random.Range(-maxRange, maxRange),UnityEngine.Random.Range(-120, 150));
					
					
					bool canUse=true;
					
					for(int num=0;num<gen_num;num++){
						if(i==num){
							continue;
						}
						if(GetMissionPosition( missionIndex_list[num] ).x==0){
							continue;
						}
						
						float dis=Vector2.Distance(pearPosition, GetMissionPosition( missionIndex_list[num] ));
						if(dis<=PEAR_RANGE ){
							canUse=false;
							break;
						}
						
					}
					
					float distance=Vector2.Distance(pearPosition, spinnerBtn.transform.localPosition);
					if(distance<=PEAR_RANGE ){
						canUse=false;
					}
					distance=Vector2.Distance(pearPosition, bankBtn.transform.localPosition);
					if(distance<=PEAR_RANGE ){
						canUse=false;
					}
					distance=Vector2.Distance(pearPosition, tvBtn.transform.localPosition);
					if(distance<=PEAR_RANGE ){
						canUse=false;
					}
                    distance = Vector2.Distance(pearPosition, goldenBarBtn.transform.localPosition);
                    if (distance <= PEAR_RANGE)
                    {
                        canUse = false;
                    }
					distance=Vector2.Distance(pearPosition, endlessSniperMissionGameObject.transform.localPosition);
					if(distance<=PEAR_RANGE ){
						canUse=false;
					}
					distance=Vector2.Distance(pearPosition, chrisObject.transform.localPosition);
					if(distance<=PEAR_RANGE ){
						canUse=false;
					}
					
					if(canUse){
						// The stored position is read back on later visits, so the button keeps
						// its place while missionInfoList holds the entry.
						AddMissionPosition(missionIndex_list[i],pearPosition);
						break;
					}
				}
			}
			
			Debug.Log("missionIndex[i]:"+missionIndex_list[i]);
			
			// Slot values index straight into missions, so random picks from 100 to 144 need that
			// array to hold at least 145 entries.
			StaticMissionContent.Mission m2 = GameSetting.GetInstance().staticMissionContent.missions[missionIndex_list[i]];
			GameObject obj=null;
			// The prefab follows the mission's type string; only boss, killAll, protect and
			// timeLimit are matched.
			if(m2.type=="boss"){
				obj=UnityEngine.Object.Instantiate(bossMapButton) as GameObject;
			}
			if(m2.type=="killAll"){
				obj=UnityEngine.Object.Instantiate(killAllMapButton) as GameObject;
			}
			if(m2.type=="protect"){
				obj=UnityEngine.Object.Instantiate(protectMapButton) as GameObject;
			}
			if(m2.type=="timeLimit"){
				obj=UnityEngine.Object.Instantiate(timeLimitMapButton) as GameObject;
			}
			obj.transform.parent=mapButtonPanel;
			obj.transform.localScale=new Vector3(1f,1f,1f);
			obj.transform.localRotation=Quaternion.identity;
			obj.transform.localPosition=new Vector3(pearPosition.x, pearPosition.y,-1);
			obj.GetComponent<MapButton>().missionIndex=missionIndex_list[i];
			// Only killAll buttons that have a colorChangerSprie are tinted: difficulty 5 is red,
			// any other value of 3 or more is orange, and everything else is white.
			if(obj.GetComponent<MapButton>().colorChangerSprie!=null && m2.type=="killAll"){
				if(m2.difficulty==5){
					obj.GetComponent<MapButton>().colorChangerSprie.color=new Color(1f,0,0,1f);
				}else if(m2.difficulty>=3){
					obj.GetComponent<MapButton>().colorChangerSprie.color=new Color(1f,0.73f,0,1f);
				}else {
					obj.GetComponent<MapButton>().colorChangerSprie.color=new Color(1f,1f,1f,1f);
				}
			}
			
		}
		spinnerBtn.SetActive(true);
		
		GameSetting.GetInstance().save();	
	}
	
	
	/// <summary>
	/// Minimum distance, in the panel's local units, between a newly placed mission button and each
	/// other object that GenerateStory checks.
	/// </summary>
	const int PEAR_RANGE=150;
	/// <summary>
	/// Searches missionInfoList in order and returns the first stored x,y for index, or
	/// Vector2.zero when there is none. A null list is first replaced by an empty array.
	/// </summary>
	Vector2 GetMissionPosition(int index){
		if(GameSetting.GetInstance().playerConfiguration.missionInfoList==null){
			GameSetting.GetInstance().playerConfiguration.missionInfoList=new PlayerConfiguration.MissionInfo[0];
		}
		
		foreach(PlayerConfiguration.MissionInfo info in GameSetting.GetInstance().playerConfiguration.missionInfoList){
			if(info.index==index){
				return new Vector2((float)info.x,(float)info.y);
			}
		}
		return Vector2.zero;
	}
	/// <summary>
	/// Copies the array into a list, appends, and writes it back, so the list must already be
	/// non-null. An entry with the same index is not checked for. Nothing is persisted until
	/// GameSetting.save runs.
	/// </summary>
	void AddMissionPosition(int index, Vector2 position){
		Debug.Log("AddMissionPosition :"+index);
		List<PlayerConfiguration.MissionInfo> list = new List<PlayerConfiguration.MissionInfo>(GameSetting.GetInstance().playerConfiguration.missionInfoList);
		PlayerConfiguration.MissionInfo m=new PlayerConfiguration.MissionInfo();
		m.index=index;
		m.x=position.x;
		m.y=position.y; 
		list.Add(m);
		GameSetting.GetInstance().playerConfiguration.missionInfoList=list.ToArray();
	}
	
	void RefreshMissionPosition(){
		if(GameSetting.GetInstance().playerConfiguration.missionInfoList==null){
			GameSetting.GetInstance().playerConfiguration.missionInfoList=new PlayerConfiguration.MissionInfo[0];
		}
	}
	
	
	public void OnStartStory(int index){			
		// Stores the mission in the static LevelController.nextMission, then loads its scen
		// through the loading scene.
		StaticMissionContent.Mission story = GameSetting.GetInstance().staticMissionContent.missions[index];	
		LevelController.nextMission=story;
		Debug.Log("OnStartStory:"+index+" "+story.scen);
		LevelController.GetInstance().loadLevelWithLoadingScen(story.scen);

        int mission_id = 0;
        // Finds the mission's position in missions by reference. If entries are distinct this
        // equals index; with no match it stays 0.
        for (int i = 0; i < GameSetting.GetInstance().staticMissionContent.missions.Length; ++i)
        {
            if (GameSetting.GetInstance().staticMissionContent.missions[i] == story)
            {
                mission_id = i;
            }
        }

        DCLevels.begin(mission_id, story.missionName);

	}
	
	public void OnShowMissionInfo(int index){		
		// Each call clones a new info panel under missionInfoParent; the name gets a "_C" suffix.
		StaticMissionContent.Mission story = GameSetting.GetInstance().staticMissionContent.missions[index];		
		GameObject obj=null;
		obj = UnityEngine.Object.Instantiate(missionInfoObject) as GameObject;
		obj.name=missionInfoObject.name+"_C";	
		obj.transform.parent = missionInfoParent;
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.transform.localPosition=new Vector3(0,0,0);
		obj.GetComponent<MissionInfoController>().mission=story;
		obj.GetComponent<MissionInfoController>().UpdateUI();	
	}
	
	public void OnShowTutorials0MissionInfo(){
		OnShowMissionInfo(0);
	}
	
	public void OnShowTutorials1MissionInfo(){
		OnShowMissionInfo(1);
	}
	
	
	public void OnStartTutorials0Story(){
		OnStartStory(0);
	}
	
	public void OnStartTutorials1Story(){			
		OnStartStory(1);
	}
	
	
	public void OnTest(){
		LevelController.GetInstance().loadLevelWithLoadingScen("street");
	}
	
	public void OnDebug(){
		debugMission=!debugMission;
		if(debugMission){
			debugMissionGameObject.SetActive(true);
		}else {
			debugMissionGameObject.SetActive(false);
		}
	}
	
	
	public void OnSpinner(){
		LevelController.GetInstance().loadLevelAsync("Spinner");
		topBarLogic.showLoading();
	}
	
	 
	public void OnProfile(){		
		LevelController.GetInstance().loadLevelAsync("profile");
		topBarLogic.showLoading();
	}
	
	
	public void OnPushToBank(){	
		// Every bank route loads the shop scene synchronously with transmitObject set to "bank" or
		// "bank_cash". OnPushToBank and OnPushToBankMap also record the entry point in bankSource,
		// while the LuckOfMoney variants leave it unchanged.
		GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.BOTTOMPANEL;
		LevelController.GetInstance().transmitObject="bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	
	public void OnPushToBankLuckOfMoney(){	
		LevelController.GetInstance().transmitObject="bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}

    public void OnPushToBankLuckOfMoneyCash()
    {
        LevelController.GetInstance().transmitObject = "bank_cash";
        LevelController.GetInstance().loadLevel("shop");
        topBarLogic.showLoading();
    }

	public void OnPushToBankMap(){	
		GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.MAP;
		LevelController.GetInstance().transmitObject="bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	
	
	public void OnPushToChris(){	
		LevelController.GetInstance().loadLevel("ChrisWeapon");
		topBarLogic.showLoading();

	}
	
	public void OnDebugReset(){
		// Wipes GameSetting, rebuilds it from reset state, then returns to the previous level.
		GameSetting.GetInstance().reset();
		GameSetting.GetInstance().refreshGameSetting();
		LevelController.GetInstance().backLastLevel();
	}
	


    void ClickPlay()
    {
        // The analytics event is skipped while a level is loading.
        if (!Application.isLoadingLevel)
        {    
            ThirdPartUtil.GoogleAnalyticsEvent("UI", "Click UI", "Play", 0);
        }
    }
	
	/// <summary>
	/// Returns early if a long press has already opened the gift dialog.
	/// </summary>
	void ClickRate()
	{
		if (isOpenSuccess)
			return;
		Application.OpenURL("market://details?id=com.example.sampleapp");
	}
	void ClickMore()
	{
	}
	
	//打开礼物对话框
	public void OpenGiftDialog()
	{
		ThirdPartUtil.ShowGiftDialog();
		// Marks success after the dialog is shown, so ClickRate skips the rate page for this
		// press.
		isOpenSuccess=true;
	}
	
	//通知按下思考了
	private void OnPressRateBtn()
	{		
		// A new press restarts the hold count and clears isOpenSuccess, so both the gift dialog
		// and ClickRate can act again.
		startOpenTimer = true;
		giftOpenTimer = 0;
		isOpenSuccess=false;
	}
	
	//结束通知思考
	private void OnReleaseRateBtn()
	{
		// Releasing before OpenTrigger seconds cancels the pending dialog.
		startOpenTimer = false;
		giftOpenTimer = 0;
	}
	
		
	public void OnSpecialOff(){		
		// Clears needPopupSpecialOff first, so Start does not open this offer again. This popup,
		// daily tasks, online rewards, luck of money and fail recommend all clone under
		// specialOffParent at z -140 and get a reference back to this object before updateData
		// runs.
		GameSetting.GetInstance().needPopupSpecialOff=false;
		GameObject obj=null;		
		obj = UnityEngine.Object.Instantiate(specialOffObject) as GameObject;
		obj.transform.parent = specialOffParent;
		obj.transform.localPosition=new Vector3(0,0,-140);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.GetComponent<SpecialOffPopupController>().gameEntry = this;
		obj.GetComponent<SpecialOffPopupController>().updateData();
		obj.SetActive(true);
	}
	
	public void OnPaySuccess()
	{
		// updateData refreshes the top bar only when tutorialsState is above 48, so the extra call
		// also covers earlier states.
		updateData();
		
		topBarLogic.updateUserInfo();
	}
	
	public void updateTopBar()
	{
		topBarLogic.updateUserInfo();
	}
	
	
	
	public void OnDailyTasks(){
		
		GameObject obj=null;
		
		obj = UnityEngine.Object.Instantiate(dailyTaskObject) as GameObject;
		obj.transform.parent = specialOffParent;
		obj.transform.localPosition=new Vector3(0,0,-140);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.GetComponent<DailyTaskViewController>().gameEntry = this;
		obj.GetComponent<DailyTaskViewController>().updateData();
		obj.SetActive(true);
		
	}
	
	public void OnOnlineRewards(){
		
		GameObject obj=null;
		
		obj = UnityEngine.Object.Instantiate(onlineRewardObject) as GameObject;
		obj.transform.parent = specialOffParent;
		obj.transform.localPosition=new Vector3(0,0,-140);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.GetComponent<OnlineRewardsViewController>().topBarLogic = topBarLogic;
		obj.GetComponent<OnlineRewardsViewController>().gameEntry = this;
		obj.GetComponent<OnlineRewardsViewController>().updateData();
		obj.SetActive(true);
		
	}
	
	/// <summary>
	/// Recomputes button states after purchases or popups. Unlike Start, the special offer button
	/// ignores disablePop and is hidden again below 10 missions. The daily task button returns to
	/// scale 1 when its tween stops, so it does not keep a partial pulse size. At tutorialsState 48
	/// or less only chrisObject changes.
	/// </summary>
	public void updateData(){
		if(GameSetting.GetInstance().isChris){
			chrisObject.SetActive(true);
		}else {
			chrisObject.SetActive(false);
		}
		
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState > 48){
			if( GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 10){
				specialOffBtn.SetActive(true);
			}else {
				specialOffBtn.SetActive(false);
			}
			
			if(!GameSetting.GetInstance().dailyTaskController.isAllCollect()){
				dailyTaskBtn.SetActive(true);
			}else {
				dailyTaskBtn.SetActive(false);
			}		
			
			
			onlineRewardBtn.SetActive(true);
			if(GameSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
			{
				dailyTaskBtn.GetComponent<TweenScale>().enabled = true;
			}else {
				dailyTaskBtn.GetComponent<TweenScale>().enabled = false;
				dailyTaskBtn.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			if(CountdownTimer.IsEnd()){
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
			}else {
				onlineRewardBtn.transform.localRotation = Quaternion.identity;
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
			}
			
			topBarLogic.updateUserInfo();
		}
	}
	
	
	/// <summary>
	/// Hands the resource and this GameObject to the controller, then calls updateData. SetActive
	/// is never called, so the clone keeps the prefab's active state.
	/// </summary>
	public void ShowLuckOfMoney(Resource r){
		GameObject obj = null;
		
		obj = UnityEngine.Object.Instantiate(luckOfMoneyGameObject) as GameObject;
		obj.transform.parent = specialOffParent;
		obj.transform.localPosition=new Vector3(0,0,-140);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.GetComponent<LuckOfMoneyController>().pushNotificationObject = this.gameObject;
		obj.GetComponent<LuckOfMoneyController>().resource = r;
		obj.GetComponent<LuckOfMoneyController>().updateData();
	}
	
	public void checkFailRecommend(){
		
		// With 2 or more failures: 1 in 4 shows the fail recommend popup; otherwise, 1 in 2 shows
		// the AK popup if the AK is not bought, which is 3 in 8 overall. failTimes resets only
		// when something is shown, so otherwise it keeps counting.
		if(GameSetting.GetInstance().failTimes >=2){
			if(UnityEngine.Random.Range(0,4)==0){
				GameObject obj=null;
				obj = UnityEngine.Object.Instantiate(failRecommendObject) as GameObject;
				obj.transform.parent = specialOffParent;
				obj.transform.localPosition=new Vector3(0,0,-140);

				obj.transform.localScale=new Vector3(1f,1f,1f);
				obj.GetComponent<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[
					UnityEngine.Random.Range(0,GameSetting.GetInstance().weaponConfiguration.failRecommendItems.Length)];
				// If the pick is not an item and the player already holds one in the pack, it
				// picks again from the first four entries only. That needs at least four entries
				// and can return the same entry.
				if(GameSetting.GetInstance().getPackItemNum(obj.GetComponent<FailRecommendViewController>().fItem.item.id)>0 &&
				   !obj.GetComponent<FailRecommendViewController>().fItem.isItem)
				{
					obj.GetComponent<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[
					UnityEngine.Random.Range(0,4)];
				}
				obj.GetComponent<FailRecommendViewController>().updateGameObject = this.gameObject;
				obj.GetComponent<FailRecommendViewController>().updateData();
				obj.SetActive(true);
				GameSetting.GetInstance().failTimes=0;
			} else if (UnityEngine.Random.Range (0, 2) == 0 && !GameSetting.GetInstance ().playerConfiguration.hasBuyAk) {
				akFailRecommend.SetActive(true);
				GameSetting.GetInstance().failTimes=0;
            }
		}else if(GameSetting.GetInstance().failTimes==1 && 
			!GameSetting.GetInstance().hasShowAKFailFirstTime &&
				!GameSetting.GetInstance ().playerConfiguration.hasBuyAk) {
			akFailRecommend.SetActive(true);
			GameSetting.GetInstance().failTimes=0;
			GameSetting.GetInstance().hasShowAKFailFirstTime=true;
		}
	}

    public void tryEquipAutomatic(WeaponConfiguration.ShopItem item)
	{
		// Hands the item to GameSetting.tryEquipCharacter.
		GameSetting.GetInstance ().tryEquipCharacter (item);
	}
	
	
	
	/// <summary>
	/// Vungle
	/// </summary>
	//播放免费观看Vungle而获得金币的动画
	public void OnFreeGold()
	{
		// Leaves the free gold animation to the top bar.
		topBarLogic.OnFreeGold();
	}
	
	
	public void OnEndlessSniper(){
		// Clones the same object whose position GenerateStory keeps mission buttons away from, and
		// places the copy under missionInfoParent.
		Debug.Log("OnEndlessSniper");
		GameObject obj=null;		
		obj = UnityEngine.Object.Instantiate(endlessSniperMissionGameObject) as GameObject;
		obj.transform.parent = missionInfoParent;
		obj.transform.localPosition=new Vector3(0,0,-140);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		obj.GetComponent<EndlessSniperMissionViewController>().gameEntry = this;
		obj.GetComponent<EndlessSniperMissionViewController>().updateData();
		
	}
	
	
	
	public void OnShowCNWeaponRecommend(){
		// The CN weapon, big pack and one-mao popups are activated before parenting, each at its
		// own z depth under missionInfoParent, with no controller setup.
		GameObject obj=null;		
		obj = UnityEngine.Object.Instantiate(cnWeaponRecommendPopupGameObject) as GameObject;
		obj.SetActive(true);
		obj.transform.parent = missionInfoParent;
		obj.transform.localPosition=new Vector3(0,0,-180);
		obj.transform.localScale=new Vector3(1f,1f,1f);
	}
	
	public void OnShowBigPack(){
		GameObject obj=null;		
		obj = UnityEngine.Object.Instantiate(bigPackPopupGameObject) as GameObject;
		obj.SetActive(true);
		obj.transform.parent = missionInfoParent;
		obj.transform.localPosition=new Vector3(0,0,-220);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		
	}
	
	public void OnShowOneMao(){
		GameObject obj=null;		
		obj = UnityEngine.Object.Instantiate(oneMaoPopupGameObject) as GameObject;
		obj.SetActive(true);
		obj.transform.parent = missionInfoParent;
		obj.transform.localPosition=new Vector3(0,0,-260);
		obj.transform.localScale=new Vector3(1f,1f,1f);
		
	}
	
	
}
