/*
 * Drives GameSetting through the World harness: each test starts from World.Reset, changes the
 * player through gs or through device callbacks sent by name via Device, and checks the effect,
 * often after World.Restart to see what survives.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs one collection's tests one at a time, so tests sharing this static game state never
/// overlap.
/// </summary>
[Collection("World")]
public class FoundationTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so World.Reset runs before every test.
	/// </summary>
	public FoundationTests() {
		World.Reset();
	}

	/// <summary>
	/// A property: each use calls GetInstance again, so after World.Restart it reads whatever
	/// instance GetInstance then returns.
	/// </summary>
	static GameSetting gs => GameSetting.GetInstance();

	// The device's receiver of the start scene.
	static GameObject Device() {
		Application.LoadLevel("FirstLoad");
		return GameObject.Find("SomeCallBacks");
	}

	static void SaveWithState(int state) {
		gs.playerConfiguration.tutorialsState = state;
		gs.save();
	}

	[Fact]
	public void SaveLoadAndResetKeepThePlayer() {
		Resource start = gs.playerConfiguration.resource;
		gs.playerConfiguration.tutorialsState = 49;
		gs.addGold(50);
		Assert.Equal(start.gold + 50, World.Restart().playerConfiguration.resource.gold);
		gs.reset();
		Assert.Equal(start.gold, gs.playerConfiguration.resource.gold);
		Assert.Equal(start.cash, World.Restart().playerConfiguration.resource.cash);
		int packs = gs.userPack.pack.Length;
		// Puts an unterminated JSON array straight into PlayerPrefs under UserPackKey; the assert
		// then expects the pack count from before.
		PlayerPrefs.SetString("UserPackKey", "{\"pack\":[");
		Assert.Equal(packs, World.Restart().userPack.pack.Length); // a corrupt pack loads the shipped one
	}

	[Fact]
	public void OldTutorialStatesLoadWithTheirPacks() {
		SaveWithState(20);
		Assert.Equal(15, World.Restart().playerConfiguration.tutorialsState);
		Assert.Equal(100, gs.playerConfiguration.resource.cash);
		SaveWithState(30);
		Assert.Equal(28, World.Restart().playerConfiguration.tutorialsState);
		Assert.True(gs.playerConfiguration.missionPrecess[0]);
		Assert.Equal(866, gs.playerConfiguration.resource.cash);
	}

	[Fact]
	public void BuyingTakesThePriceOnlyWhenMoneySuffices() {
		WeaponConfiguration.ShopItem grenade = gs.weaponConfiguration.normalGrenade;
		int had = gs.getPackItemNum(grenade.id);
		// Money exactly covers two grenades: at a price of 300, cash is 600, buying two leaves 0,
		// and the single grenade after it must be refused.
		gs.playerConfiguration.resource = new Resource(0, grenade.cash * 2);
		Assert.True(gs.buyItems(grenade, 2));
		Assert.Equal(had + 2, gs.getPackItemNum(grenade.id));
		Assert.Equal(0, gs.playerConfiguration.resource.cash);
		Assert.False(gs.buyItems(grenade, 1));
		Assert.Equal(had + 2, gs.getPackItemNum(grenade.id));

		UserWeapon weapon = gs.mainWeapon;
		int clips = gs.getPackItemNum(weapon.id);
		Assert.False(gs.buyAmmo(weapon));
		gs.playerConfiguration.resource = weapon.buyAmmoResource();
		Assert.True(gs.buyAmmo(weapon));
		Assert.Equal(clips + weapon.buyAmmoCount, gs.getPackItemNum(weapon.id));
		Assert.Equal(0, gs.playerConfiguration.resource.cash);
	}

	[Fact]
	public void CompletingAMissionMarksItAndCountsRepeats() {
		StaticMissionContent.Mission mission = gs.staticMissionContent.missions[5];
		int before = gs.dailyTaskController.todayTask()[0].process;
		gs.completeMission(mission);
		Assert.True(gs.playerConfiguration.missionPrecess[5]);
		Assert.Equal(before + 1, gs.dailyTaskController.todayTask()[0].process);
		Assert.Equal(0, gs.playerConfiguration.additionCompleteMissionCount);
		gs.completeMission(mission);
		Assert.Equal(1, gs.playerConfiguration.additionCompleteMissionCount);
	}

	[Fact]
	public void PaymentIsGrantedOnlyByThePaySuccessCallback() {
		WeaponConfiguration.Payment payment = gs.weaponConfiguration.payments[0];
		Resource before = gs.playerConfiguration.resource;
		// Purchasing only records "PurchasePay <sku>" in ThirdPartUtil.calls; gold and cash must
		// stay as they were until the success callback.
		gs.purchasePayment(payment);
		Assert.Contains("PurchasePay " + payment.sku, ThirdPartUtil.calls);
		Assert.Equal(before.gold, gs.playerConfiguration.resource.gold);
		Assert.Equal(before.cash, gs.playerConfiguration.resource.cash);

		// The receiver gets the SKU as the message argument, and this step alone grants the
		// payment's gold.
		Device().SendMessage("PaySuccess", payment.sku);
		// the first purchase also brings the first-purchase bonus of 40 gold
		Assert.Equal(before.gold + payment.resource.gold + 40, gs.playerConfiguration.resource.gold);
		Assert.True(gs.playerConfiguration.isRMBPlayer);
	}

	/// <summary>
	/// Counts updateUserInfo messages, so the test can see when a callback asks the top bar to
	/// refresh.
	/// </summary>
	class TopBar : MonoBehaviour {
		public int updates;
		void updateUserInfo() { updates++; }
	}

	[Fact]
	public void DeviceCallbacksChangeSettings() {
		GameObject callbacks = Device();
		TopBar top = new GameObject("Top").AddComponent<TopBar>();
		int cash = gs.playerConfiguration.resource.cash;
		callbacks.SendMessage("AddGiftGold", "100");
		Assert.Equal(cash + 100, gs.playerConfiguration.resource.cash);
		Assert.Equal(1, top.updates);
		// A non-numeric amount: the parse failure shows up as a FormatException in Host.Log, and
		// neither cash nor the refresh count moves.
		callbacks.SendMessage("AddGiftGold", "x");
		Assert.Contains(Host.Log, l => l.Contains("FormatException"));
		Assert.Equal(cash + 100, gs.playerConfiguration.resource.cash);
		Assert.Equal(1, top.updates);

		callbacks.SendMessage("updateMusicSetting", "0");
		Assert.False(gs.playerConfiguration.isMusicOn || gs.playerConfiguration.isSoundOn);
		callbacks.SendMessage("updateMusicSetting", "1");
		Assert.True(gs.playerConfiguration.isMusicOn && gs.playerConfiguration.isSoundOn);
		callbacks.SendMessage("updateIsShowOneMaoBtn", "1");
		callbacks.SendMessage("updateIsShowOneMaoBtn", "0");
		Assert.True(gs.isShowOneMaoBtn);
		callbacks.SendMessage("updateShowExMissionReward", "0");
		Assert.False(gs.showExMissionReward);
	}

	[Fact]
	public void DailyTasksCompletePayOnceAndRenewOnANewDay() {
		DailyTaskController tasks = gs.dailyTaskController;
		PlayerConfiguration.DailyTask task = tasks.todayTask()[0];
		// Each COMPLETEMISSION record advances task 0 by one: with a goal of 3, for example, it is
		// incomplete before each of the three records and complete only after the last.
		for (int i = 0; i < task.goalProcess; i++) {
			Assert.False(tasks.isTaskCompleted(task));
			tasks.addTaskRecord(DailyTaskController.Type.COMPLETEMISSION);
		}
		Assert.True(tasks.isTaskCompleted(task));
		Assert.True(tasks.hasCompletedMissionButNotGetReward());
		Resource before = gs.playerConfiguration.resource;
		tasks.getReward(task);
		tasks.getReward(task);
		Assert.Equal(before.cash + task.cashReward, gs.playerConfiguration.resource.cash);
		Assert.Equal(before.gold + task.goldReward, gs.playerConfiguration.resource.gold);
		Assert.False(tasks.isAllCollect());

		// Ticks of the same moment one day earlier, as a decimal string, so checkTime sees a new
		// day and renews every task.
		gs.playerConfiguration.lastChekDailyTaskTime = (System.DateTime.Now.Ticks - System.TimeSpan.TicksPerDay).ToString();
		tasks.checkTime();
		Assert.All(tasks.todayTask(), t => Assert.Equal(0, t.process));
		Assert.DoesNotContain(tasks.todayTask(), t => t.isCollected);
	}
}
