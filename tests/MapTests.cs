/*
 * Drives the map scene and its popups through the simulated host. Each test sets player fields
 * through PC or GS, loads "GamePanel" with Open, steps frames, and then asserts on objects found
 * by name, on the player's resources and on the recorded third-party calls. The helper properties
 * call GameObject.Find on every access, so they always read the scene that is current at that
 * moment and only work once it has loaded. The "World" collection makes these tests share one
 * static game state and run one after another, never in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start, the mission map and its popups, each through the scenes as the example builds them.
[Collection("World")]
public class MapTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so World.Reset runs before every test.
	/// </summary>
	public MapTests() {
		World.Reset();
	}

	static GameSetting GS => GameSetting.GetInstance();
	/// <summary>
	/// Writing through PC changes the player configuration that the next Open builds the map from.
	/// </summary>
	static PlayerConfiguration PC => GS.playerConfiguration;
	static GameEntry Map => GameObject.Find("PanelLogic").GetComponent<GameEntry>();
	static TopBarLogic Top => GameObject.Find("Top").GetComponent<TopBarLogic>();
	/// <summary>
	/// Joins the top bar's gold and cash labels; a Resource(12, 3456) reads "12/3456".
	/// </summary>
	static string Money => Top.goldLabel.text + "/" + Top.cashLabel.text;
	/// <summary>
	/// GetComponentsInChildren without includeInactive returns only active components, so this is
	/// null once a popup is closed or hidden; tests rely on that to check that a popup went away.
	/// </summary>
	static T Popup<T>() where T : Component => GameObject.Find("Popups").GetComponentsInChildren<T>().FirstOrDefault();
	/// <summary>
	/// Lists the missionIndex of each active MapButton in hierarchy order, which is the order the
	/// asserts compare against.
	/// </summary>
	static int[] Missions => GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>().Select(b => b.missionIndex).ToArray();
	static GameObject Device => GameObject.Find("SomeCallBacks");
	static bool Called(string call) => ThirdPartUtil.calls.Contains(call);
	/// <summary>
	/// Transform.Find searches only for a child by that name, and a missing child makes the
	/// .gameObject access throw.
	/// </summary>
	static void Tap(Component c, string button) => Host.Click(c.transform.Find(button).gameObject);
	static void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));

	// The map for a player at this tutorial state (past the tutorials by default).
	static GameEntry Open(int tutorialsState = 49) {
		// The state is set before the scene loads because the map's buttons and popups depend on
		// it (Open(15) and Open() behave differently on Escape); Host.Step(2) then runs two frames
		// before Map is looked up.
		PC.tutorialsState = tutorialsState;
		Application.LoadLevel("GamePanel");
		Host.Step(2);
		return Map;
	}

	static void Finish(int from, int to) {
		// The range is inclusive: Finish(2, 11) marks the ten missions 2 through 11 as done.
		for (int i = from; i <= to; i++) PC.missionPrecess[i] = true;
	}

	/// <summary>
	/// The first scene lasts for 20 frames and for less than one more simulated second before the
	/// map replaces it. A new player sees only the first tutorial button, and the first-load object
	/// is shown on the map.
	/// </summary>
	[Fact]
	public void Job1_StartHoldsASecondThenShowsTheMapOfANewPlayer() {
		Application.LoadLevel("FirstLoad");
		Host.Step(20);
		Assert.Equal("FirstLoad", Application.loadedLevelName);
		Host.Run(1);
		Assert.Equal("GamePanel", Application.loadedLevelName);
		Host.Step();
		Assert.Null(GameObject.Find("FirstLoad"));
		Assert.Equal(new[] { "Tutorials_Story_0" }, GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>().Select(b => b.name));
		Assert.True(Map.fromFirstLoadObject.activeSelf);
		NoErrors();
	}

	// The start with typed commands: the device's settings, billing asked, refused numbers, the score.
	[Fact]
	public void Job1_TheExampleTakesCommandsAndPrintsWhatTheScreenShows() {
		// HOME, the console writer and Host.SavePath are replaced for the run and restored in
		// finally, even if Program.Main throws. HOME points at a new temporary directory.
		string home = System.Environment.GetEnvironmentVariable("HOME");
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Environment.SetEnvironmentVariable("HOME", System.IO.Directory.CreateTempSubdirectory().FullName);
		// Six rounds, each running 60 frames and then shooting the head of zombie 0. The score
		// line later expects 3 kills, all of them head shots.
		string kills = string.Concat(Enumerable.Repeat("step 60\nhead 0\n", 6));
		// The script updates the IMSI, shows and buys the big pack, and has the device report
		// success for its SKU. It then starts story 0, sends an invalid zombie (-1) and item slot
		// (9) to see both refused, plays the kill rounds, runs 200 frames and quits.
		System.Console.SetIn(new System.IO.StringReader("device updateIMSI MM\nOnShowBigPack\nOnBuy\ndevice PaySuccess ft_zas_bigpack_1\n"
			+ "OnStartStory 0\nhead -1\nitem 9\n" + kills + "step 200\nquit\n"));
		// Standard output is captured so that the asserts below can search everything the example
		// printed.
		System.Console.SetOut(output);
		try {
			Program.Main();
		} finally {
			System.Console.SetOut(console);
			System.Environment.SetEnvironmentVariable("HOME", home);
			Host.SavePath = null;
		}
		string shown = output.ToString();
		Assert.Contains("popup BigPackViewController(Clone): BuyGetLong=Tap to Buy for 20 yuan", shown);
		Assert.Contains("device: PurchasePay ft_zas_bigpack_1", shown);
		Assert.Contains("device sends an update* message", shown);
		Assert.Contains("no zombie -1", shown);
		Assert.Contains("no item slot 9", shown);
		Assert.Contains("mission success  rank S  kills 3  head shots 3", shown);
		Assert.Equal(25, PC.resource.gold); // 10 at the start and the kills' 15: nothing paid
	}

	/// <summary>
	/// The top bar shows the resource that was set before Open. With missions 2 to 11 finished, the
	/// buttons are 12, 13 and 14; after finishing up to 81, four buttons remain.
	/// </summary>
	[Fact]
	public void Job2_MissionButtonsFollowFinishedMissionsAndTopBarShowsMoney() {
		PC.resource = new Resource(12, 3456);
		Open();
		Assert.Equal(new[] { 2 }, Missions);
		Assert.Equal("12/3456", Money);
		// Finish only changes configuration, so Open must reload the scene before the buttons
		// reflect it.
		Finish(2, 11);
		Open();
		Assert.Equal(new[] { 12, 13, 14 }, Missions);
		Finish(12, 81);
		Open();
		Assert.Equal(4, Missions.Length);
		NoErrors();
	}

	/// <summary>
	/// Buttons stand more than 150 units apart. After reseeding the random source with 42 and
	/// reopening, they keep the same local positions, so the layout does not depend on the seed.
	/// </summary>
	[Fact]
	public void Job2_ButtonsKeepTheirPlacesAndStayApart() {
		Finish(2, 11);
		Open();
		Vector3[] first = GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>().Select(b => b.transform.localPosition).ToArray();
		Assert.True(Vector3.Distance(first[0], first[1]) > 150 && Vector3.Distance(first[1], first[2]) > 150);
		Host.Seed(42);
		Open();
		Assert.Equal(first, GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>().Select(b => b.transform.localPosition));
	}

	[Fact]
	public void Job3_MissionInfoShowsTheMissionAndStartLoadsItsScene() {
		// The mission is fetched before opening so that Assert.Same can later check that this
		// exact object was handed to LevelController.
		StaticMissionContent.Mission m = GS.staticMissionContent.missions[4];
		Open().OnShowMissionInfo(4);
		MissionInfoController info = Popup<MissionInfoController>();
		// The description is shown after passing through WordManager.Trim, not as stored.
		Assert.Equal(WordManager.Trim(m.missionDescription), info.missionDescription.text);
		// The first two reward slots show the "cash" sprite and then the normal grenade's atlas
		// sprite, and the first label reads 240.
		Assert.Equal(new[] { "cash", GS.weaponConfiguration.normalGrenade.altasName }, info.rewardSlotSprites.Take(2).Select(s => s.spriteName));
		Assert.Equal("240", info.rewardSlotLabels[0].text);
		// Mission 4 has no recommendation shown, and tapping the recommend button then leaves the
		// player on the map.
		Assert.False(info.recommendObj.activeSelf);
		Tap(info, "OnGotoRecomendWeapon");
		Assert.Equal("GamePanel", Application.loadedLevelName);
		// Start sets LevelController.nextMission, shows "Loading" at once, and four frames later
		// the mission's own scene.
		Tap(info, "OnStart");
		Assert.Same(m, LevelController.nextMission);
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Step(4);
		Assert.Equal(m.scen, Application.loadedLevelName);
	}

	[Fact]
	public void Job3_RecommendedWeaponIsHandedToTheWeaponScreen() {
		// Mission 40 shows the recommendation. Tapping it loads "weapon" and hands over the weapon
		// whose id is the mission's recommendWeapon.
		Open().OnShowMissionInfo(40);
		MissionInfoController info = Popup<MissionInfoController>();
		Assert.True(info.recommendObj.activeSelf);
		Tap(info, "OnGotoRecomendWeapon");
		Assert.Equal("weapon", Application.loadedLevelName);
		Assert.Same(GS.weaponWithId(GS.staticMissionContent.missions[40].recommendWeapon), LevelController.GetInstance().transmitObject);
	}

	[Fact]
	public void Job4_DebugListStartsAnyMissionAndResetGivesANewPlayer() {
		// The debug grid holds one child per static mission, and child 7 carries the label
		// "6_Mission 6". OnDebug toggles the panel: the second call hides it and the third shows
		// it again.
		Open().OnDebug();
		Host.Step();
		Transform grid = Map.debugMapButtonPanel;
		Assert.Equal(GS.staticMissionContent.missions.Length, grid.childCount);
		Assert.Equal("6_Mission 6", grid.GetChild(7).Find("Label").GetComponent<UILabel>().text);
		Map.OnDebug();
		Assert.False(Map.debugMissionGameObject.activeSelf);
		Map.OnDebug();
		Host.Step();
		// Clicking a grid entry sets nextMission to the mission at the same index. The loading
		// scene follows after one more frame.
		Host.Click(grid.GetChild(7).gameObject);
		Assert.Same(GS.staticMissionContent.missions[7], LevelController.nextMission);
		Host.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Step(3);

		// The 999/999 set here is overwritten by the reset, which leaves only mission 0 on the map
		// and "10/500" money.
		PC.resource = new Resource(999, 999);
		Open().OnDebugReset();
		Host.Step(2);
		Assert.Equal(new[] { 0 }, Missions);
		Assert.Equal("10/500", Money);
	}

	/// <summary>
	/// Each message loads its scene behind the loading cover, and going back is refused while that
	/// is in progress. After four frames the scene is current, and backLastLevel returns to the
	/// map.
	/// </summary>
	[Theory]
	[InlineData("OnShop", "shop")]
	[InlineData("OnEquipManager", "Equip")]
	[InlineData("OnWeaponManager", "weapon")]
	[InlineData("OnSpinner", "Spinner")]
	[InlineData("OnProfile", "profile")]
	public void Job5_ButtonsLoadTheirScenesBehindTheLoadingCover(string button, string scene) {
		Open().SendMessage(button);
		Assert.False(Top.canGoBack());
		Host.Step(4);
		Assert.Equal(scene, Application.loadedLevelName);
		LevelController.GetInstance().backLastLevel();
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}

	/// <summary>
	/// Each bank button records its own BANK_SOURCE and opens the shop in BAMK mode without passing
	/// any object to it.
	/// </summary>
	[Theory]
	[InlineData("OnPushToBank", GameSetting.BANK_SOURCE.BOTTOMPANEL)]
	[InlineData("OnPushToBankMap", GameSetting.BANK_SOURCE.MAP)]
	[InlineData("OnPushToBankLuckOfMoneyCash", GameSetting.BANK_SOURCE.TOPBAR)]
	public void Job5_BankButtonsOpenTheShopOnTheBank(string button, GameSetting.BANK_SOURCE source) {
		Open().SendMessage(button);
		Assert.Equal(source, GS.bankSource);
		Assert.Equal(ShopManagerLogic.Force.BAMK, GameObject.Find("ShopManagerLogic").GetComponent<ShopManagerLogic>().currentForce);
		Assert.Null(LevelController.GetInstance().transmitObject);
	}

	/// <summary>
	/// Escape does nothing at tutorial state 15. With mission info open, it closes the popup
	/// instead of exiting. Only the third press, with nothing open, calls OnExit. Gold 7 surviving
	/// World.Restart shows that the exit saved the player.
	/// </summary>
	[Fact]
	public void Job5_EscapeSavesAndExitsOnlyAfterTheTutorialsWithNothingOpen() {
		Open(15);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.False(Called("OnExit"));
		Open().OnShowMissionInfo(2);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.False(Called("OnExit"));
		Assert.Null(Popup<MissionInfoController>());
		PC.resource = new Resource(7, 7);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(Called("OnExit"));
		World.Restart();
		Assert.Equal(7, PC.resource.gold);
	}

	/// <summary>
	/// Only the completed first task gets an active button, and the second shows "0/goal". Two taps
	/// starting from 0/0 must leave exactly one task reward, and Host.Run(1.1f) gives the top bar
	/// time to update.
	/// </summary>
	[Fact]
	public void Job6_DailyTasksPayACompletedTaskOnceAndTheBonusWhenAllAreDone() {
		PlayerConfiguration.DailyTask[] tasks = GS.dailyTaskController.todayTask();
		tasks[0].process = tasks[0].goalProcess;
		PC.resource = new Resource(0, 0);
		Open().OnDailyTasks();
		Host.Step();
		DailyTaskCell[] cells = Popup<DailyTaskViewController>().cellParent.GetComponentsInChildren<DailyTaskCell>();
		Assert.Equal(new[] { true, false, false }, cells.Select(c => c.btn.activeSelf));
		Assert.Equal("0/" + tasks[1].goalProcess, cells[1].process.text);
		Tap(cells[0], "btn");
		Tap(cells[0], "btn");
		Host.Run(1.1f);
		Assert.Equal(tasks[0].goldReward + "/" + tasks[0].cashReward, Money);
		Assert.Equal("Collected", cells[0].process.text);

		// All of the first three tasks are marked done and collected so that the bonus (tasks[3])
		// becomes available. OnDailyTasks opens a second view, so Last() picks the newest one.
		foreach (PlayerConfiguration.DailyTask t in tasks.Take(3)) {
			t.process = t.goalProcess;
			t.isCollected = true;
		}
		PC.resource = new Resource(0, 0);
		Map.OnDailyTasks();
		DailyTaskViewController view = GameObject.Find("Popups").GetComponentsInChildren<DailyTaskViewController>().Last();
		Assert.Equal("b1", view.rewardBtnBg.spriteName);
		Tap(view, "OnReward");
		Tap(view, "OnReward");
		Host.Run(1.1f);
		// The double tap must pay the bonus only once, after which the map hides its daily task
		// button.
		Assert.Equal(tasks[3].goldReward + "/" + tasks[3].cashReward, Money);
		Assert.False(Map.dailyTaskBtn.activeSelf);
		NoErrors();
	}

	/// <summary>
	/// Experience 300 unlocks the online reward. A collect before the countdown ends pays nothing.
	/// After GetTime seconds the collect background turns "b1" and the map button starts rotating.
	/// Two taps pay one step's reward, which moves StepNum to 1 without ending the countdown.
	/// </summary>
	[Fact]
	public void Job7_OnlineRewardWaitsForTheCountdownThenPaysAndStartsTheNextStep() {
		PC.experience = 300;
		PC.resource = new Resource(0, 0);
		Open().OnOnlineRewards();
		OnlineRewardsViewController view = Popup<OnlineRewardsViewController>();
		Host.Step();
		Tap(view, "OnCollect");
		Assert.Equal(0, PC.resource.cash);
		Host.Run(CountdownTimer.GetTime());
		Assert.Equal("b1", view.collectBg.spriteName);
		Assert.True(Map.onlineRewardBtn.GetComponent<TweenRotation>().enabled);
		Resource r = CountdownTimer.GetResource();
		Tap(view, "OnCollect");
		Tap(view, "OnCollect");
		Assert.Equal(r.cash, PC.resource.cash);
		Assert.Equal(1, CountdownTimer.StepNum());
		Assert.False(CountdownTimer.IsEnd());
		Host.Run(1.1f);
		Assert.Equal(r.gold + "/" + r.cash, Money);
		NoErrors();
	}

	/// <summary>
	/// The default player is below the unlock level, so after the full countdown plus a second the
	/// timer rests at "00:00:00", IsEnd stays false and the unlock text is shown.
	/// </summary>
	[Fact]
	public void Job7_BelowTheUnlockLevelTheCountdownNeverEnds() {
		Open().OnOnlineRewards();
		Host.Run(CountdownTimer.GetTime() + 1);
		OnlineRewardsViewController view = Popup<OnlineRewardsViewController>();
		Assert.False(CountdownTimer.IsEnd());
		Assert.Equal("00:00:00", view.timeLabel.text);
		Assert.True(view.unlockWord.activeSelf);
	}

	/// <summary>
	/// Moving firstOpenDate back one day in ticks makes a new day, with one day already received.
	/// The popup shows with bgs[1] as "ib2", and OnGet raises cash from 0 to 5000. A second Open
	/// does not show the popup again.
	/// </summary>
	[Fact]
	public void Job8_ANewDayGivesItsRewardOnce() {
		Finish(2, 5);
		GS.firstOpenDate -= System.TimeSpan.TicksPerDay;
		PC.hasReceiveDailyRewardDays = 1;
		PC.resource = new Resource(0, 0);
		DailyRewardViewController daily = Open().dailyRewardObject.GetComponent<DailyRewardViewController>();
		Assert.True(daily.gameObject.activeSelf);
		Assert.Equal("ib2", daily.bgs[1].spriteName);
		Tap(daily, "OnGet");
		Assert.Equal(5000, PC.resource.cash);
		Open();
		Assert.False(Map.dailyRewardObject.activeSelf);
		NoErrors();
	}

	/// <summary>
	/// Confirming with too little gold opens the shortage popup and buys nothing. With exactly 100
	/// gold, the confirm sets hasDoubleDailyReward and hides b1, and OnDoubleGet then adds 10
	/// normal grenades, leaving gold at 0.
	/// </summary>
	[Fact]
	public void Job8_TheDoubleRewardCostsHundredGoldOrOpensTheShortageNotice() {
		Finish(2, 5);
		DailyRewardViewController daily = Open().dailyRewardObject.GetComponent<DailyRewardViewController>();
		Tap(daily, "OnDoubleGet");
		BuyDoubleDailyRewardNotifyViewController notice = daily.GetComponentsInChildren<BuyDoubleDailyRewardNotifyViewController>().Last();
		Tap(notice, "OnConfirm");
		Assert.NotNull(daily.GetComponentInChildren<LuckOfMoneyController>());
		PC.resource = new Resource(100, 0);
		Tap(notice, "OnConfirm");
		Assert.True(PC.hasDoubleDailyReward);
		Assert.False(daily.b1.activeSelf);
		int grenades = GS.getPackItemNum(GS.weaponConfiguration.normalGrenade.id);
		Tap(daily, "OnDoubleGet");
		Assert.Equal(grenades + 10, GS.getPackItemNum(GS.weaponConfiguration.normalGrenade.id));
		Assert.Equal(0, PC.resource.gold);
	}

	/// <summary>
	/// Twelve seeds must between them produce all three outcomes: the item popup, the AK offer and
	/// nothing. failTimes is reset to 0 whenever something is offered and stays at 2 otherwise. An
	/// item popup must show its item's name.
	/// </summary>
	[Fact]
	public void Job9_AfterTwoFailuresTheMapRecommendsAnItemOrTheAk() {
		int items = 0, aks = 0, none = 0;
		for (int seed = 0; seed < 12; seed++) {
			Host.Seed(seed);
			GS.failTimes = 2;
			Open();
			FailRecommendViewController item = Popup<FailRecommendViewController>();
			bool ak = Map.akFailRecommend.activeSelf;
			if (item != null) items++;
			else if (ak) aks++;
			else none++;
			Assert.Equal(item != null || ak ? 0 : 2, GS.failTimes);
			if (item != null) Assert.Equal(item.fItem.item.name, item.nameLabel.text);
		}
		Assert.True(items > 0 && aks > 0 && none > 0);
		// Once the AK is bought, a single failure shows no AK offer and keeps the count at 1.
		PC.hasBuyAk = true;
		GS.failTimes = 1;
		Open();
		Assert.False(Map.akFailRecommend.activeSelf);
		Assert.Equal(1, GS.failTimes);
		NoErrors();
	}

	[Fact]
	public void Job9_OneFailureShowsTheAkOfferOnlyTheFirstTime() {
		// The second Open with the same count shows no offer, so it appears only the first time.
		GS.failTimes = 1;
		Assert.True(Open().akFailRecommend.activeSelf);
		GS.failTimes = 1;
		Assert.False(Open().akFailRecommend.activeSelf);
	}

	[Fact]
	public void Job10_PaidOffersCallBillingWhichGrantsNothing() {
		// The start times are stored as local-time tick strings set 10 seconds in the past. With a
		// 60 minute special offer, its timer therefore reads "00:59:..", and the weapon
		// recommendation reads "0:29:..".
		PC.cnWeaponRecommendStartTime = (System.DateTime.Now.ToLocalTime().Ticks - 10 * System.TimeSpan.TicksPerSecond).ToString();
		PC.specialOffStartTime = PC.cnWeaponRecommendStartTime;
		PC.specialOffDurationMin = 60;
		PC.resource = new Resource(5, 50);
		GameEntry map = Open();
		// The device reports the IMSI before any offer opens, and the prices and SKUs shown below
		// are checked after it.
		Device.SendMessage("updateIMSI", "MM");
		int packs = GS.userPack.pack.Length;
		map.OnSpecialOff();
		map.OnShowBigPack();
		map.OnShowOneMao();
		map.OnShowCNWeaponRecommend();
		map.ShowLuckOfMoney(new Resource(100, 0));
		map.akFailRecommend.SetActive(true);
		Host.Step(2);
		SpecialOffPopupController special = Popup<SpecialOffPopupController>();
		Assert.Equal("6 yuan", special.priceLabel.text);
		Assert.StartsWith("00:59:", special.timeLabel.text);
		Assert.Equal("Tap to Buy for 20 yuan", Popup<BuyGetLongController>().GetComponent<UILabel>().text);
		Assert.Equal("Buy", Popup<BuyGetShortController>().GetComponent<UILabel>().text);
		Assert.Equal("P90", Popup<CNWeaponRecommendViewController>().name.text);
		Assert.Equal(GS.weaponWithName("P90").Rdamage, Popup<CNWeaponRecommendViewController>().damageProgress.rate);
		Assert.StartsWith("0:29:", Popup<CNWeaponRecommendViewController>().content.text);
		LuckOfMoneyController luck = Popup<LuckOfMoneyController>();
		Assert.Equal("Not enough gold!", luck.word.text);
		// Each buy must reach billing with its SKU, yet money and pack size stay at 5/50 and the
		// same length, because only the device's PaySuccess grants anything.
		Tap(special, "OnBuy");
		Tap(Popup<BigPackViewController>(), "OnBuy");
		Tap(Popup<OneMaoPackViewController>(), "OnBuy");
		Tap(Popup<CNWeaponRecommendViewController>(), "OnBuy");
		Tap(luck, "OnConfirm");
		Tap(map.akFailRecommend.GetComponent<AkFailRecommendViewController>(), "OnBuy");
		foreach (string sku in new[] { "ft_zas_special_1", "ft_zas_bigpack_1", "ft_zas_onemaopack", "ft_zas_p90", "ft_zas_akpkg" }) {
			Assert.True(Called("PurchasePay " + sku), sku);
		}
		Assert.Equal("5/50", PC.resource.gold + "/" + PC.resource.cash);
		Assert.Equal(packs, GS.userPack.pack.Length);
		// One frame later the one-mao popup is gone while the big pack stays open. A single Escape
		// followed by two frames closes both the big pack and the special offer.
		Host.Step();
		Assert.Null(Popup<OneMaoPackViewController>());
		Assert.NotNull(Popup<BigPackViewController>());
		Host.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.Null(Popup<BigPackViewController>());
		Assert.Null(Popup<SpecialOffPopupController>());
		NoErrors();
	}

	[Fact]
	public void Job10_OnlyTheDevicesPaySuccessGrantsTheSpecialOffer() {
		// Starting from 0/0, the device's PaySuccess for the special SKU alone raises money to 100
		// gold and 25000 cash.
		PC.resource = new Resource(0, 0);
		Open();
		Device.SendMessage("PaySuccess", "ft_zas_special_1");
		Assert.Equal("100/25000", Money);
	}

	[Fact]
	public void Job10_MM201501PackGivesItsItemsAndCloses() {
		// The pack's buy adds 20 time freezes, sets hasGetMM201501Pack, and the popup is gone
		// after one frame.
		GameEntry map = Open();
		map.mm201501Pack.SetActive(true);
		int freeze = GS.getPackItemNum(GS.weaponConfiguration.timeFreeze.id);
		Tap(map.mm201501Pack.GetComponent<MM201501PackViewController>(), "OnBuy");
		Host.Step();
		Assert.Equal(freeze + 20, GS.getPackItemNum(GS.weaponConfiguration.timeFreeze.id));
		Assert.True(PC.hasGetMM201501Pack);
		Assert.Null(Popup<MM201501PackViewController>());
	}

	[Fact]
	public void Job11_HoldingTheRateButtonFourSecondsOpensTheGiftDialog() {
		// Holding for 3.5 seconds and releasing does not trigger the gift dialog, and ClickRate
		// then opens one URL. A hold of 4.1 seconds calls ShowGiftDialog exactly once, and the
		// ClickRate that follows opens no further URL.
		GameEntry map = Open();
		map.SendMessage("OnPressRateBtn");
		Host.Run(3.5f);
		map.SendMessage("OnReleaseRateBtn");
		Host.Run(1);
		Assert.False(Called("ShowGiftDialog"));
		map.SendMessage("ClickRate");
		Assert.Single(Host.OpenedUrls);
		map.SendMessage("OnPressRateBtn");
		Host.Run(4.1f);
		Assert.Single(ThirdPartUtil.calls, "ShowGiftDialog");
		map.SendMessage("ClickRate");
		Assert.Single(Host.OpenedUrls);

		// Closing the rate popup raises rateShowIndex to 1, and rating sets hasRated and opens a
		// second URL.
		map.ratePopupObject.SetActive(true);
		Tap(map.ratePopupObject.GetComponent<RateController>(), "OnClose");
		Assert.Equal(1, PC.rateShowIndex);
		Tap(map.ratePopupObject.GetComponent<RateController>(), "OnRate");
		Assert.True(PC.hasRated);
		Assert.Equal(2, Host.OpenedUrls.Count);
	}

	[Fact]
	public void Job12_SoundAndMusicSwitchesChangeAndAreSaved() {
		Open();
		// Transform.Find also finds an inactive child, so the settings popup is reached before it
		// is activated.
		PanelSettingController setting = GameObject.Find("Popups").transform.Find("PanelSettingController").GetComponent<PanelSettingController>();
		setting.gameObject.SetActive(true);
		Host.Step();
		Assert.False(setting.transform.Find("OnMore").gameObject.activeSelf); // isShowMoreGame is false
		Assert.Equal(SnipUISwitcher.MODE.on, setting.soundSwitch.mode);
		// Turning both switches off sets the NGUI sound volume to 0, and both flags stay off after
		// World.Restart. Escape then destroys the popup, which Unity's overloaded bool reports as
		// false.
		Host.Click(setting.soundSwitch.gameObject);
		Host.Click(setting.musicSwitch.gameObject);
		Assert.Equal(SnipUISwitcher.MODE.off, setting.soundSwitch.mode);
		Assert.Equal(0f, NGUITools.soundVolume);
		World.Restart();
		Assert.False(PC.isSoundOn || PC.isMusicOn);
		Host.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.False(setting);
		// The volume is static NGUI state, so it is set back to 1 for the tests that follow.
		NGUITools.soundVolume = 1;
	}

	[Fact]
	public void Job13_ProfileShowsThePlayersCounts() {
		// Finishing missions 2 to 4 gives the "3" missions count, and kills, deaths and head shots
		// are shown as set. The level slider equals PC.GetLevelRate().
		PC.experience = 350;
		PC.killZombieCount = 12;
		PC.shootHeadCount = 5;
		PC.deaths = 3;
		Finish(2, 4);
		Open().OnProfile();
		Host.Step(4);
		ProfileManager p = GameObject.Find("Profile").GetComponent<ProfileManager>();
		Assert.Equal(new[] { "3", "3", "12", "3", "5" }, new[] { p.level, p.missions, p.kills, p.deaths, p.headshots }.Select(l => l.text));
		Assert.Equal(PC.GetLevelRate(), p.levelRateProgress.sliderValue);
		Host.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}

	[Fact]
	public void Job14_NewWeaponIsShownOnceAndItsBuyOpensTheWeaponScreen() {
		// A weapon left in transmitObject before Open appears as the new-weapon note, which then
		// clears transmitObject so that the next Open shows nothing.
		UserWeapon p90 = GS.weaponWithId("20003");
		LevelController.GetInstance().transmitObject = p90;
		NewWeaponNotification note = Open().newWeaponNotification;
		Assert.True(note.gameObject.activeSelf);
		Assert.Equal("P90", note.name.text);
		Resource price = p90.nextLevelResource;
		// The price is the next level's gold when that is above zero and its cash otherwise.
		Assert.Equal((price.gold > 0 ? price.gold : price.cash).ToString(), note.price.text);
		Assert.Null(LevelController.GetInstance().transmitObject);
		Assert.False(Open().newWeaponNotification.gameObject.activeSelf);
		LevelController.GetInstance().transmitObject = p90;
		// Buy puts the same weapon back into transmitObject and loads the weapon screen after four
		// frames.
		Tap(Open().newWeaponNotification, "OnBuy");
		Assert.Same(p90, LevelController.GetInstance().transmitObject);
		Host.Step(4);
		Assert.Equal("weapon", Application.loadedLevelName);
	}

	[Fact]
	public void Job15_EndlessEntryOpensAndTheChristmasTutorialShows() {
		// For the default player, the endless popup opens locked, and after OnClose it is gone one
		// frame later.
		Open();
		Host.Click(GameObject.Find("Endless"));
		EndlessSniperMissionViewController endless = Popup<EndlessSniperMissionViewController>();
		Assert.True(endless.lockObject.activeSelf);
		Tap(endless, "OnClose");
		Host.Step();
		Assert.Null(Popup<EndlessSniperMissionViewController>());

		// With isChris set and experience 100, the Christmas hint shows, its state becomes 1 and
		// the map's Christmas object is active. Tapping the hint moves the state to 4, so the next
		// Open hides the hint.
		GS.isChris = true;
		PC.experience = 100;
		Open();
		PlayerTutorialsController tutorials = GameObject.Find("PlayerTutorials").GetComponent<PlayerTutorialsController>();
		Assert.True(tutorials.chrisHint.activeSelf);
		Assert.Equal(1, PC.chrisTutorialsState);
		Assert.True(Map.chrisObject.activeSelf);
		tutorials.SendMessage("OnChrisHint");
		Assert.Equal(4, PC.chrisTutorialsState);
		Open();
		Assert.False(GameObject.Find("PlayerTutorials").GetComponent<PlayerTutorialsController>().chrisHint.activeSelf);
	}

	[Fact]
	public void LevelController_ClearLoadLeavesNothingAndForgetsTheWayBack() {
		// A DontDestroyOnLoad object does not survive the clearing load. backLastLevel afterwards
		// stays on GamePanel instead of returning to the shop.
		Open().OnShop();
		Host.Step(4);
		Object.DontDestroyOnLoad(new GameObject("Kept"));
		LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
		Host.Step(5);
		Assert.Equal("GamePanel", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Kept"));
		LevelController.GetInstance().backLastLevel();
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}
}
