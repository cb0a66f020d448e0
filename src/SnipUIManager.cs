/*
 * Runs the sniper-mode HUD. It turns keyboard keys and button messages into calls on the player
 * props manager, or into named messages sent to itemMessageReciever, and it writes health, ammo,
 * kill count, timer and weapon state into NGUI widgets. updateData rebuilds the grenade button,
 * the item slots and the tutorial helper hints from the GameSetting singleton; Start calls it, and
 * so does every item use, helper dismissal or setting change. The isPauseUIOn flag is shared by
 * the pause menu and the item buy dialog so that only one of them opens a pause at a time. Most
 * actions do nothing once storyController.isOver is true.
 */
using UnityEngine;

/// <summary>
/// Start registers this object as the callback on each item slot, and each pause dialog it creates
/// gets this object as its IPauseCallback, so those widgets report back here.
/// </summary>
public class SnipUIManager : MonoBehaviour,IPauseCallback,IUIItemSlotCallback
{
	/// <summary>
	/// Item effects reach this object through SendMessage by method name, so each string sent must
	/// match a method on one of its components.
	/// </summary>
	public GameObject itemMessageReciever;

	public UISprite grenadeSprite;
	public UILabel grenadeNumLabel;
	public GameObject grenadeBtnObject;

	public Transform pauseUI;

	public Transform pauseUIParent;

	public PlayerPropsManager playerPropsManager;

	public UISlider healthSlider;

	public UISlider proofSlider;

	public GameObject healthGameObject;

	public GameObject proofGameObject;

	public GameObject killNumObject;

	public GameObject missionTimeObject;

	public UILabel killNumLabel;
	public UILabel missionTimeLabel;

	public UISprite weapinSprite;
	public UILabel ammoLabel;
	public UILabel ammo2Label;
	public UISprite ammoBg;
	public UILabel hasGoldenClipSign;

	private delegate void ThrowGrenade();
	/// <summary>
	/// Picked by updateData from the equipped grenade id; both the M key and _throwGrenade call
	/// through it.
	/// </summary>
	private ThrowGrenade throwGrenade;

	public GameObject warningObject;
	public Transform warningObjectParent;

	public SnipUIItemSlot[] itemSlots;

	public HurtFadeController hurtFadeController;

	public GameObject successSignObject;
	public GameObject failedSignObject;
	public GameObject[] hideUIs;

	public UIFont redNumFont;
	
	public NewZombieTypeController newZombieTypeController;
	/// <summary>
	/// Lets hideNewZombieTypeController act only once for each time the panel is shown.
	/// </summary>
	private bool isNewZombieTypeControllerOn;

	public StoryController storyController;

	public HurtDirectorController hurtDirectorController;

	public UISprite killAllOrProtectSprite;
	
	public HeadShotUIController headShotUIController;

	public KillStreakUIController killStreakUIController;

	/// <summary>
	/// Set by OnChangeWeapon from the weapon name; OnBuyAmmo reads it to decide and price the
	/// purchase.
	/// </summary>
	private UserWeapon currentWeapon;

	public GameObject flyGoldOriginal;

	public bool hasProof;

	public CrossHairManager crossHairManager;

	public MissionNotificationController missionNotificationController;

	public GameObject ammoObject;

	public DogBitController dogBitController;

	public ClawController clawController;

	public GameObject switchWeaponHelperLeft;
	public GameObject switchWeaponHelperRight;

	public GameObject aimWeaponHelperLeft;
	public GameObject aimWeaponHelperRight;

	public GameObject switchBtn;

	/// <summary>
	/// Holds showLuckAmmo as it was last frame, so Update can react only when the value changes.
	/// </summary>
	bool lastShowLuckAmmo;
	public GameObject luckOfAmmoNotify;

	public AudioClip alertClip;

	/// <summary>
	/// Read straight from playerPropsManager on every access; nothing is cached here.
	/// </summary>
	public bool showLuckAmmo{
		get{
			return playerPropsManager.showLuckAmmo;
		}
	}

	//新手引导
	public bool showAimHelper;
	public bool showZombieAttractHelper;
	bool _showZombieAttractToturial;
	/// <summary>
	/// Setting true also turns on showZombieAttractHelper, but setting false leaves the helper flag
	/// as it is.
	/// </summary>
	public bool showZombieAttractToturial{
		get{
			return _showZombieAttractToturial;
		}
		set{
			_showZombieAttractToturial = value;
			if(_showZombieAttractToturial){
				showZombieAttractHelper = true;
			}
		}
	}
	public GameObject zombieAttractHelper;

	/// <summary>
	/// Stays true while the pause menu or the buy dialog is open; it blocks OnPause from opening a
	/// second pause menu.
	/// </summary>
	private bool isPauseUIOn;

	public GameObject originalItemBuyConfirm;

	public GameObject luckOfMoneyObject;

	public SFSM_Sniper_Zombie.StoryEnemyType enemyType{
		get;
		set;
	}

	public bool isEndlessSniper{get;set;}

	/// <summary>
	/// isEndlessSniper is reset here, so any value set on it before Start is overwritten with
	/// false.
	/// </summary>
	void Start () {
		isPauseUIOn = false;

		killNumLabel.text = "0";
		missionTimeLabel.text = "0:00";

		isEndlessSniper = false;

		foreach(SnipUIItemSlot temp in itemSlots){
			temp.iUIItemSlotCallback = this;
		}

		updateData();
	}

	//更新界面上物品数据
	public void updateData(){
		// The switch hint appears only with a second weapon and while the configuration still asks
		// for it, on the side opposite the aiming hand: left-hand aim shows the right hint.
		if(GameSetting.GetInstance().secondWeapon!=null && GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper){
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim){
				switchWeaponHelperLeft.SetActive(false);
				switchWeaponHelperRight.SetActive(true);
			}else{
				switchWeaponHelperRight.SetActive(false);
				switchWeaponHelperLeft.SetActive(true);
			}
		}else{
			switchWeaponHelperRight.SetActive(false);
			switchWeaponHelperLeft.SetActive(false);
		}

		// The aim hint appears on the same side as the aiming hand, unlike the switch hint above.
		if(showAimHelper){
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim){
				aimWeaponHelperLeft.SetActive(true);
				aimWeaponHelperRight.SetActive(false);
			}else{
				aimWeaponHelperLeft.SetActive(false);
				aimWeaponHelperRight.SetActive(true);
			}
		}else{
			aimWeaponHelperLeft.SetActive(false);
			aimWeaponHelperRight.SetActive(false);
		}

		// Switching needs both a main and a second weapon, so the button hides if either is
		// missing.
		if(GameSetting.GetInstance().secondWeapon == null || GameSetting.GetInstance().mainWeapon == null){
			switchBtn.SetActive(false);
		}else{
			switchBtn.SetActive(true);
		}

		string curGrenadeId = GameSetting.GetInstance().playerConfiguration.grenade.itemId;
		WeaponConfiguration.ShopItem grenade = null;
		// Chooses both the button message name and the delegate used by the M key and
		// _throwGrenade. If the id matches no grenade, throwGrenade keeps its previous value,
		// which is null on the first call, and then nothing is thrown.
		if(curGrenadeId == GameSetting.GetInstance().weaponConfiguration.normalGrenade.id){
			grenade = GameSetting.GetInstance().weaponConfiguration.normalGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwNormalGrenade";
			throwGrenade = new ThrowGrenade(throwNormalGrenade);
		}else if(curGrenadeId == GameSetting.GetInstance().weaponConfiguration.highGrenade.id){
			grenade = GameSetting.GetInstance().weaponConfiguration.highGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwHighGrenade";
			throwGrenade = new ThrowGrenade(throwHighGrenade);
		}else if(curGrenadeId== GameSetting.GetInstance().weaponConfiguration.burnGrenade.id){
			grenade = GameSetting.GetInstance().weaponConfiguration.burnGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwBurnGrenade";
			throwGrenade = new ThrowGrenade(throwBurnGrenade);
		}else {
			Debug.LogError("Empty grenade");
		}
		// The count comes from the pack: green when at least one is left, red at zero. The label
		// hides when the equipped id matched no grenade.
		if(grenade!=null){
			grenadeNumLabel.gameObject.SetActive(true);
			int num = GameSetting.GetInstance().getPackItemNum(grenade.id);
			grenadeNumLabel.text = num.ToString();
			if(num>0){
				grenadeNumLabel.color = new Color(159.0f/255.0f,230.0f/255.0f,89.0f/255.0f,1.0f);
			}else{
				grenadeNumLabel.color = new Color(1.0f,0.0f,0.0f,1.0f);
			}
			
		}else{
			grenadeNumLabel.gameObject.SetActive(false);
		}

		// In normal play each configured equip slot drives the UI slot with the same index, so
		// itemSlots must be at least as long as the configured slots. An empty or null id hides
		// the slot.
		if(!showZombieAttractToturial){
			for(int i=0;i< GameSetting.GetInstance().playerConfiguration.itemSlots.Length;i++){
				PlayerConfiguration.EquipSlot equip = GameSetting.GetInstance().playerConfiguration.itemSlots[i];
				if(equip!=null && equip.itemId!=null && equip.itemId.Length>0){
					// An id that matches none of the four items leaves temp null, and the slot is
					// still shown and updated with a null item.
					WeaponConfiguration.ShopItem temp = null;
					if(equip.itemId == GameSetting.GetInstance().weaponConfiguration.headLargen.id){
						temp = GameSetting.GetInstance().weaponConfiguration.headLargen;
					}
					if(equip.itemId == GameSetting.GetInstance().weaponConfiguration.healthRecover.id){
						temp = GameSetting.GetInstance().weaponConfiguration.healthRecover;
					}
					if(equip.itemId == GameSetting.GetInstance().weaponConfiguration.timeFreeze.id){
						temp = GameSetting.GetInstance().weaponConfiguration.timeFreeze;
					}
					if(equip.itemId == GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget.id){
						temp = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					}
					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = temp;
					itemSlots[i].updateData();
					// The null check keeps repeated updateData calls from stacking a second
					// CheckHealthRecoverBtn on the same slot; the new component gets
					// playerPropsManager as its player state.
					if(itemSlots[i].gameObject.GetComponent<CheckHealthRecoverBtn>() == null && temp ==GameSetting.GetInstance().weaponConfiguration.healthRecover){
						CheckHealthRecoverBtn check = itemSlots[i].gameObject.AddComponent<CheckHealthRecoverBtn>();
						check.iPlayerState = playerPropsManager;
					}
					
				}else{
					itemSlots[i].gameObject.SetActive(false);
				}
			}

			zombieAttractHelper.SetActive(false);
		}else{
			// During the zombie-attract tutorial only slot 0 is shown, holding the attract item,
			// whatever the configuration holds.
			for(int i=0;i<GameSetting.GetInstance().playerConfiguration.itemSlots.Length;i++){
				if(i == 0){
					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					itemSlots[i].updateData();
				}else{
					itemSlots[i].gameObject.SetActive(false);
				}
			}

			if(showZombieAttractHelper){
				zombieAttractHelper.SetActive(true);
			}else{
				zombieAttractHelper.SetActive(false);
			}
		}

	}

	void Update () {
		// Keyboard shortcuts mirror the on-screen buttons. N checks the health-recover count first
		// and opens the buy dialog at zero; B, L and K go straight to OnUserItem with no count
		// check.
		if(Input.GetKeyUp(KeyCode.M) && throwGrenade != null){
			throwGrenade();
		}
		if(Input.GetKeyUp(KeyCode.N)){
			if(GameSetting.GetInstance().getPackItemNum(GameSetting.GetInstance().weaponConfiguration.healthRecover.id) <= 0){
				OnItemLack(GameSetting.GetInstance().weaponConfiguration.healthRecover);
			}else{
				OnUserItem(GameSetting.GetInstance().weaponConfiguration.healthRecover);
			}
		}
		if(Input.GetKeyUp(KeyCode.B)){
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.headLargen);
		}
		if(Input.GetKeyUp(KeyCode.L)){
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.timeFreeze);
		}
		if(Input.GetKeyUp(KeyCode.K)){
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget);
		}
		if(Input.GetKeyUp(KeyCode.P)){
			OnPause();
		}
		if(Input.GetKeyUp(KeyCode.A)){
			OnBuyAmmo();
		}

		if(Input.GetKeyUp(KeyCode.I)){
			showWarningWord(null);
		}
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape pauses only after the tutorials are over, while P pauses at any time.
			if(GameSetting.GetInstance().isTutorialsOver){
				OnPause();
			}
		}


		// On the frame showLuckAmmo turns true the notice appears, at most twice in total because
		// the count lives in the saved player configuration: counts 0 and 1 show it, count 2 does
		// not. When showLuckAmmo turns false again it hides.
		if(!lastShowLuckAmmo && showLuckAmmo && GameSetting.GetInstance().isTutorialsOver && GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes<2){
			luckOfAmmoNotify.SetActive(true);
			GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes++;
		}
		if(lastShowLuckAmmo && !showLuckAmmo){
			luckOfAmmoNotify.SetActive(false);
		}

		lastShowLuckAmmo = showLuckAmmo;
	}

	/// <summary>
	/// Each type test is checked on its own, and a match sends the matching message. updateData
	/// then runs so the counts on screen reflect the use.
	/// </summary>
	public void OnUserItem(WeaponConfiguration.ShopItem item){
		if(storyController.isOver){
			return;
		}
		if(item is WeaponConfiguration.HeadLargen){
			itemMessageReciever.SendMessage("useHeadLargen");
		}

		if(item is WeaponConfiguration.HealthRecover){
			itemMessageReciever.SendMessage("healthRecover");
		}

		if(item is WeaponConfiguration.TimeFreeze){
			itemMessageReciever.SendMessage("timeFreeze");
		}

		if(item is WeaponConfiguration.ZombieAttractTarget){
			itemMessageReciever.SendMessage("throwZombieAttracTarget");
			// The first use of the attract item ends its helper hint; updateData runs at once to
			// hide it.
			if(showZombieAttractHelper){
				showZombieAttractHelper = false;
				updateData();
			}
		}

		if(item is WeaponConfiguration.NormalGrenade){
			itemMessageReciever.SendMessage("throwNormalGrenade");
		}

		if(item is WeaponConfiguration.HighGrenade){
			itemMessageReciever.SendMessage("throwHighGrenade");
		}

		if(item is WeaponConfiguration.BurnGrenade){
			itemMessageReciever.SendMessage("throwBurnGrenade");
		}

		updateData();
	}

	/// <summary>
	/// Each grenade throw checks the pack count first and opens the buy dialog instead when none
	/// are left. After a throw, updateData refreshes the count and its color.
	/// </summary>
	public void throwNormalGrenade(){
		if(storyController.isOver){
			return;
		}
		GameSetting setting = GameSetting.GetInstance();

		if(setting.GetPackItem(setting.weaponConfiguration.normalGrenade.id).num>0){
			itemMessageReciever.SendMessage("throwNormalGrenade");
			updateData();
		}else {
			OnItemLack(setting.weaponConfiguration.normalGrenade);
		}
	}

	public void throwHighGrenade(){
		if(storyController.isOver){
			return;
		}
		GameSetting setting = GameSetting.GetInstance();

		if(setting.GetPackItem(setting.weaponConfiguration.highGrenade.id).num>0){
			itemMessageReciever.SendMessage("throwHighGrenade");
			updateData();
		}else {
			OnItemLack(setting.weaponConfiguration.highGrenade);
		}
	}

	public void throwBurnGrenade(){
		if(storyController.isOver){
			return;
		}
		GameSetting setting = GameSetting.GetInstance();
		
		if(setting.GetPackItem(setting.weaponConfiguration.burnGrenade.id).num>0){
			itemMessageReciever.SendMessage("throwBurnGrenade");
			updateData();
		}else {
			OnItemLack(setting.weaponConfiguration.burnGrenade);
		}
	}

	public void OnPause(){
		// The menu opens only when none is open and this HUD object is active. The clone sits at z
		// -15, under pauseUIParent, with this object as its callback. OnContinue clears the flag
		// again.
		if(!isPauseUIOn && this.gameObject.activeSelf){
			if(storyController.isOver){
				return;
			}
			Transform obj = Instantiate(pauseUI) as Transform;
			obj.gameObject.name = "PauseUI_C";
			obj.parent = pauseUIParent;
			obj.localScale = new Vector3(1.0f,1.0f,1.0f);
			obj.localPosition = new Vector3(0.0f,0.0f,-15.0f);
			obj.gameObject.SetActive(true);
			obj.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;

			if(playerPropsManager!=null){
				playerPropsManager.OnPause();
			}
			isPauseUIOn = true;
		}
	}

	/// <summary>
	/// Unlike OnPause, this places the menu at z 0, ignores and leaves isPauseUIOn as it is, and
	/// does not pause playerPropsManager.
	/// </summary>
	public void OnTutorialsPause(){
		if(storyController.isOver){
			return;
		}
		Transform obj = Instantiate(pauseUI) as Transform;
		obj.gameObject.name = "PauseUI_C";
		obj.parent = pauseUIParent;
		obj.localScale = new Vector3(1.0f,1.0f,1.0f);
		obj.localPosition = new Vector3(0.0f,0.0f,0.0f);
		obj.gameObject.SetActive(true);
		obj.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
	}

	#region IPauseCallback implementation

	public void OnContinue ()
	{
		// Called by the pause menu when it closes; it clears the flag so OnPause can open a menu
		// again and resumes the player.
		isPauseUIOn = false;

		if(playerPropsManager!=null){
			playerPropsManager.OnContinue();
		}
	}

	public void OnExit ()
	{
		// Exit works only once tutorialsState is above 48. Time.timeScale is reset to 1 before
		// loading, because Unity keeps it across scene loads and the next scene would otherwise
		// run at the paused speed.
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState>48){
			Time.timeScale = 1.0f;
			playerPropsManager.OnGameExit();
			LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
		}
		
	}

	#endregion

	public void OnStartFire(){
		if(!storyController.isOver){
			playerPropsManager.OnStartFire();
		}	
	}

	/// <summary>
	/// Not gated on isOver, so a held trigger can still be released after the story ends.
	/// </summary>
	public void OnStopFire(){
		playerPropsManager.OnStopFire();
	}

	public void _throwGrenade(){
		if(!storyController.isOver && throwGrenade != null){
			throwGrenade();
		}
	}

	public void OnReload(){
		if(!storyController.isOver){
			playerPropsManager.OnReload();
		}
	}

	public void OnAim(){
		if(!storyController.isOver){
			playerPropsManager.OnAim();
		}
		// The first aim hides the aim hint even when the story is over; updateData redraws the
		// helpers.
		if(showAimHelper){
			showAimHelper = false;
			updateData();
		}
	}

	public void OnSwipWeapon(){
		if(!storyController.isOver){
			playerPropsManager.OnSwipWeapon();
			// Clearing this saved flag hides the switch hint for good, not just until the next
			// call.
			GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper = false;
			updateData();
		}
	}
	
	public void OnUpdateHp(float healthRate,float proofRate){
		healthSlider.sliderValue = healthRate;
		proofSlider.sliderValue = proofRate;

		// A negative proof rate means no armour: its bar is hidden and the health bar moves up to
		// y -30 in its place.
		if(proofRate<0.0f){
			proofGameObject.SetActive(false);
			healthGameObject.transform.localPosition = new Vector3(healthGameObject.transform.localPosition.x,-30.0f,0.0f);
		}else{
		}
	}

	public void OnUpdateKillNum(int num,int sum){
		// Shows kills remaining over total: num 7 and sum 10 give "3/10". Below 6 remaining the
		// label turns red and a 0.3 s scale tween runs from 15 to 10.
		killNumLabel.text = (sum-num).ToString()+"/"+sum.ToString();
		if(sum-num<6){
			killNumLabel.font = redNumFont;
			TweenScale tween = killNumLabel.gameObject.AddComponent<TweenScale>();
			tween.duration = 0.3f;
			tween.from = new Vector3(15.0f,15.0f,1.0f);
			tween.to = new Vector3(10.0f,10.0f,1.0f);
		}
	}

	/// <summary>
	/// Negative time clamps to zero, then whole seconds are split into minutes and zero-padded
	/// seconds: 75.9 gives "1:15" and 5 gives "0:05". Under 11 seconds the label turns red and
	/// pulses.
	/// </summary>
	public void OnUpdateTime(float time){
		if(time<0){
			time = 0;
		}
		int seconde = (int)time;
		string min = (seconde/60).ToString();
		int sec = seconde%60;
		string secString =  sec.ToString();
		if(sec<10){
			secString = "0"+secString;
		}
		missionTimeLabel.text = min+":"+secString;
		if(time<11.0f){
			TweenScale tween = missionTimeLabel.gameObject.AddComponent<TweenScale>();
			tween.duration = 0.3f;
			tween.from = new Vector3(15.0f,15.0f,1.0f);
			tween.to = new Vector3(10.0f,10.0f,1.0f);
			missionTimeLabel.font = redNumFont;
		}
	}

	public void OnUpdateWeapon(string name){
	}

	/// <summary>
	/// The total is capped at 999 for display: ammo 12 and max 1500 show "12/" and "999". With a
	/// golden clip the total is replaced by the clip sign; infinite ammo shows "=" alone.
	/// </summary>
	public void OnUpdateAmmo(int ammo,int max,bool isInfinity,bool hasGoldenClip){
		ammoBg.spriteName = "bullets";
		if(max>999){
			max = 999;
		}
		if(!isInfinity){
			if(!hasGoldenClip){
				ammoLabel.text = string.Empty+ammo+"/";
				ammo2Label.text = max.ToString();
				hasGoldenClipSign.gameObject.SetActive(false);
			}else{
				ammoLabel.text = string.Empty+ammo+"/";
				ammo2Label.text = string.Empty;
				hasGoldenClipSign.gameObject.SetActive(true);
			}
			
		}else{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fuel splits into a whole part and a fraction truncated to hundredths, shown without padding:
	/// 2.5 gives "2." and "50". With a golden clip it shows "=".
	/// </summary>
	public void OnUpdateOil(float ammo,bool hasGoldenClip){
		ammoBg.spriteName = "oilFrame";
		if(!hasGoldenClip){
			int ammoIn = (int)ammo;
			int ammoOut = (int)((ammo - ammoIn)*100);
			ammoLabel.text = string.Empty+ammoIn+".";
			ammo2Label.text = ammoOut.ToString();
			hasGoldenClipSign.gameObject.SetActive(false);
		}else{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}


	public void setStoryType(SFSM_Sniper_Zombie.StoryType type,SFSM_Sniper_Zombie.StoryEnemyType enmyType){
		// Kill missions hide the timer and all other types hide the kill counter. The enemy type
		// is kept in enemyType for other code to read.
		if(type == SFSM_Sniper_Zombie.StoryType.KILL){
			missionTimeObject.SetActive(false);
		}else{
			killNumObject.SetActive(false);
		}
		if(enmyType == SFSM_Sniper_Zombie.StoryEnemyType.HEAD){
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}else{
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}
		enemyType = enmyType;
	}

	/// <summary>
	/// Spawns a fresh warning prefab under its parent at the origin with unit scale, and plays the
	/// alert clip through NGUI.
	/// </summary>
	public void showWarningWord(string word){
		GameObject temp = (GameObject)GameObject.Instantiate(warningObject);
		temp.transform.parent = warningObjectParent;
		temp.transform.localPosition = new Vector3(0,0,0);
		temp.transform.localScale = new Vector3(1,1,1);
		NGUITools.PlaySound(alertClip);
	}

	public void showMissionWords(string[] words){
		// words[0] is read for the log, so the array must hold at least one entry.
		Debug.Log("showMissionWords:"+words.Length+" 1:"+words[0]);
		missionNotificationController.ShowNotification(words);
	}

	public void OnHurt(int hp){
		hurtFadeController.startHurt(hp);
	}

	public void OnUpdateSensitivity(float val){
		playerPropsManager.OnUpdateSensitivity();
	}

	public void OnUpdateMusicState (bool isOn)
	{
		playerPropsManager.updateMusicState();
	}

	public void OnUpdateSoundState (bool isOn)
	{
		// The volume follows playerConfiguration.isSoundOn as read at call time: 1 when on, 0 when
		// off.
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			NGUITools.soundVolume = 1.0f;
		}else{
			NGUITools.soundVolume = 0.0f;
		}
	}

	public void OnUpdateLeftHandAimState (bool isOn)
	{
		// LeftRightUIController on this same object is refreshed first; updateData then moves the
		// helper hints to the new hand's side.
		GetComponent<LeftRightUIController>().OnUpdateDate();

		updateData();
	}
	
	public void ShowSuccessSignObject(){
		// Turns off the hurt fade, fades every object in hideUIs to alpha 0 over 0.5 s, then shows
		// the result sign. ShowFailedSignObject does the same with the failure sign.
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject go in hideUIs){
			TweenAlphaGroup.Begin(go,0.5f,0);
		}
		successSignObject.SetActive(true);
	}

	public void ShowFailedSignObject(){
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject go in hideUIs){
			TweenAlphaGroup.Begin(go,0.5f,0);
		}
		failedSignObject.SetActive(true);
	}

	public void OnChangeWeapon(string name){
		weapinSprite.spriteName = name;
		currentWeapon = GameSetting.GetInstance().weaponWithName(name);
	}

	//壁画等
	public void ShowNewZombieTypeController(string[] zombies){
		// Opens the new zombie panel with a 0.5 s fade from 0 to 0.8 and pauses the player until
		// hideNewZombieTypeController runs.
		isNewZombieTypeControllerOn = true;
		newZombieTypeController.gameObject.SetActive(true);
		newZombieTypeController.snipUIManager = this;
		newZombieTypeController.setZombies(zombies);
		TweenAlpha tween = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
		tween.duration = 0.5f;
		tween.from = 0;
		tween.to = 0.8f;
		playerPropsManager.OnPause();
	}

	public void hideNewZombieTypeController(){
		if(isNewZombieTypeControllerOn){
			// Fades out over 0.5 s, resumes both the player and the story, and destroys the panel
			// after 0.5 s so the fade can finish first.
			TweenAlpha tween = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
			tween.duration = 0.5f;
			tween.from = 0.8f;
			tween.to = 0;
			playerPropsManager.OnContinue();
			storyController.continueMission();
			GameObject.Destroy(newZombieTypeController.gameObject,0.5f);

			isNewZombieTypeControllerOn = false;
		}
	}

	public void GotHurt(float angle){
		hurtDirectorController.GotHurt(angle);
	}

	public void ShowHeadShot(int gold){
		headShotUIController.ShowHeadShot(gold);
		// The head-shot sound starts only when it is not already playing and sound is on, so rapid
		// head shots don't restart it.
		if(!playerPropsManager.headShootSource.isPlaying && GameSetting.GetInstance().playerConfiguration.isSoundOn){
			playerPropsManager.headShootSource.Play();
		}
	}

	public void OnChangeFireRate(float fireRate){
		headShotUIController.fireRate = fireRate;
	}

	public void OnUpdateKillStreak (int num)
	{
		killStreakUIController.ShowKillStreak(num);
	}
	
	
	public void OnBuyAmmo(){
		// The checks run in order and stop at the first that fails: not melee, no golden clip
		// equipped (empty id), under 999 rounds, and only then buyAmmo, so money is spent only
		// when the first three pass.
		if(!currentWeapon.isMelee && GameSetting.GetInstance().playerConfiguration.goldenClip.itemId.Length<=0 && playerPropsManager.currentAmmo()<999 && GameSetting.GetInstance().buyAmmo(currentWeapon)){
			Resource r = currentWeapon.buyAmmoResource();
			// A flying gold effect showing the cost starts at an offset of (-100, -40, 5) from the
			// weapon icon; the ammo display refreshes after it.
			GameObject go = Instantiate(flyGoldOriginal) as GameObject;
			go.transform.parent = weapinSprite.transform.parent;
			go.transform.localPosition = weapinSprite.transform.localPosition + new Vector3(-100,-40,5);
			go.transform.localScale = new Vector3(1,1,1);
			go.GetComponent<FlyingGoldController>().startNegativeAnim(r.cash,0.5f);
			playerPropsManager.updateWeaponAmmo();
			if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
				AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("audio/buy_bullet"),playerPropsManager.transform.position);
			}
		}
	}

	public void setTouchDisable(){
		// Turns off mouse, touch and keyboard input on the main NGUI camera, so no HUD button
		// responds afterwards.
		UICamera cam =  UICamera.mainCamera.GetComponent<UICamera>();
		cam.useMouse = false;
		cam.useTouch = false;
		cam.useKeyboard = false;
	}
	
	public void OnNoAmmo(){
		// The blinking tween is added only once, so repeated empty-clip calls don't stack tweens.
		if(ammoObject.GetComponent<TweenAlphaGroup>() == null){
			TweenAlphaGroup tween = ammoObject.AddComponent<TweenAlphaGroup>();
		}
	}

	public void ShowBit(){
		dogBitController.ShowBit();
	}

	public void ShowClaw(bool isLeft){
		clawController.ShowClaw(isLeft);
	}

	public AudioClip btn1;
	public AudioClip btn2;
	public AudioClip back;

	public void PlayButton1Sound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(btn1,playerPropsManager.transform.position);
		}
	}

	public void PlayButton2Sound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(btn2,playerPropsManager.transform.position);
		}
	}

	public void PlayButtonBackSound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(back,playerPropsManager.transform.position);
		}
	}

	public void ShowItemBuyConfirm(WeaponConfiguration.ShopItem item){
		// The dialog sits under pauseUIParent at z -15. Its item is set before updateData runs,
		// and it is given this GameObject as its updateGameObject.
		GameObject go = Instantiate(originalItemBuyConfirm) as GameObject;
		go.transform.parent = pauseUIParent;
		go.transform.localPosition = new Vector3(0.0f,0.0f,-15.0f);
		go.transform.localScale = new Vector3(1,1,1);
		go.GetComponent<ShopItemBuyConfirm>().item = item;
		go.GetComponent<ShopItemBuyConfirm>().updateData();
		go.GetComponent<ShopItemBuyConfirm>().notCloseIm = true;
		go.GetComponent<ShopItemBuyConfirm>().updateGameObject = this.gameObject;
	}

	#region IUIItemSlotCallback implementation

	public void OnItemLack (WeaponConfiguration.ShopItem item)
	{
		// Opens the buy dialog, pauses the player, and sets isPauseUIOn so P or Escape can't open
		// the pause menu on top of it. It also frees and shows the cursor; ContinueGaming undoes
		// each of these steps.
		ShowItemBuyConfirm(item);
		if(playerPropsManager!=null){
			playerPropsManager.OnPause();
		}
		isPauseUIOn = true;
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}

	#endregion

	public void UpdateDataInTable(){
		updateData();
	}

	#region ItemBuyHelperCallback implementation

	public void ContinueGaming ()
	{
		if(playerPropsManager!=null){
			playerPropsManager.OnContinue();
		}
		isPauseUIOn = false;
		Screen.showCursor = false;
        Screen.lockCursor = true;
	}

	#endregion

	public void ShowLuckOfMoney(Resource r){
		// Shows the lucky-money popup at z -55 under pauseUIParent, with the given resource set
		// before it updates.
		GameObject go = Instantiate(luckOfMoneyObject) as GameObject;
		go.transform.parent = pauseUIParent;
		go.transform.localPosition = new Vector3(0.0f,0.0f,-55f);
		go.transform.localScale = new Vector3(1,1,1);
		go.GetComponent<LuckOfMoneyController>().resource = r;
		go.GetComponent<LuckOfMoneyController>().updateData();
	}

}
