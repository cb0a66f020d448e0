/*
 * Checks the score screen for won and lost missions. Open records the player's gold and cash,
 * hands a MissionReward to LevelController as transmitObject, loads the score scene and keeps its
 * ScoreController. Each test then reads the save, the daily tasks and the screen's labels. Money
 * checks are differences from Open's baselines, so they hold whatever the reset save starts with.
 * Several tests run the Host clock before checking what the screen shows later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The score scene as a mission's end loads it, with the MissionReward handed on.
[Collection("World")]
public class ScoreTests {
	/// <summary>
	/// These are set in the constructor after the reset, so they point at that test's GameSetting;
	/// a World.Restart inside a test replaces the singleton but not these fields.
	/// </summary>
	GameSetting g;
	PlayerConfiguration p;
	ScoreController s;
	/// <summary>
	/// Gold and cash before the score scene opens; the money assertions subtract them.
	/// </summary>
	int gold0, cash0;

	public ScoreTests() {
		World.Reset();
		g = GameSetting.GetInstance();
		p = g.playerConfiguration;
	}

	// Mission 13: protect, cash 420, exp 64, one time-freeze item (300005). Mission 6: boss, gold 3, cash 280.
	void Open(int mission, MissionReward.Rank rank, bool won = true) {
		gold0 = p.resource.gold;
		cash0 = p.resource.cash;
		// The reward is set before loadLevel so the score scene finds it when it loads.
		LevelController.GetInstance().transmitObject = new MissionReward {
			mission = g.staticMissionContent.missions[mission], isSuccess = won, rank = rank,
			time = 95, kills = 20, headshots = 7, headshotCash = 30, resource = new Resource(0, 50)
		};
		LevelController.GetInstance().loadLevel(Scenes.ScoreScene);
		s = GameObject.Find("Score").GetComponent<ScoreController>();
		Host.Step();
	}

	string Text(string path) => GameObject.Find(path).GetComponent<UILabel>().text;
	void Tap(string path) => Host.Click(GameObject.Find(path));
	/// <summary>
	/// Progress of one daily task, found by indexing today's list with the enum's value.
	/// </summary>
	int Task(DailyTaskController.Type t) => g.dailyTaskController.todayTask()[(int)t].process;

	[Fact]
	public void WonMissionCountsUpPaysAndReturnsToMap() {
		p.tutorialsState = 49;
		Open(13, MissionReward.Rank.A);
		// Rank A pays 1.2 times mission 13's 420 cash: 420 * 1.2 = 504. GETS stays 0 because, as
		// the rank theory below shows, only rank S advances it.
		Assert.Equal(504, p.resource.cash - cash0);
		Assert.Equal(64, p.experience);
		Assert.Equal(1, g.getPackItemNum("300005"));
		Assert.True(p.missionPrecess[13]);
		Assert.Equal(1, Task(DailyTaskController.Type.COMPELETE_PROTECT_MISSION));
		Assert.Equal(0, Task(DailyTaskController.Type.GETS));
		Host.Run(2);
		Assert.Equal(new[] { "95", "20", "7" }, new[] { Text("MissionTime/Value"), Text("Kills/Value"), Text("Headshots/Value") });
		// Escape and a tap while the counting is still running must not leave the scene; two
		// frames later it is still ScoreScene.
		Host.PressKey(KeyCode.Escape);
		Tap("Background");
		Host.Step(2);
		Assert.Equal(Scenes.ScoreScene, Application.loadedLevelName);
		Host.Run(2.5f);
		// The label shows 80 more than the 504 saved, which is the sum of the reward's
		// headshotCash of 30 and its 50 cash.
		Assert.Equal("584", Text("Cash/Value"));
		SlideBarValueAnimation xp = s.xpBar.GetComponent<SlideBarValueAnimation>();
		(xp.startValue, xp.endValue, xp.duration, xp.startAnimation) = (0.1f, 0.5f, 0.2f, true); // a second run
		Host.Run(0.5f);
		Assert.Equal(0.5f, s.xpBar.sliderValue, 3);
		Assert.True(GameObject.Find("TouchToContinue").activeSelf);
		// Restart rereads the save; g and p still hold the old instance, so the new one is fetched
		// explicitly.
		World.Restart();
		Assert.Equal(cash0 + 504, GameSetting.GetInstance().playerConfiguration.resource.cash);
		Tap("Background");
		Host.Run(1);
		// Once TouchToContinue shows, a tap moves to the map and the Score object is gone.
		Assert.Equal("GamePanel", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Score"));
	}

	[Fact]
	public void LostMissionGivesNothingAndCountsAFailure() {
		// Records the 300001 count so the test can show that a loss adds no item.
		int items = g.getPackItemNum("300001");
		Open(4, MissionReward.Rank.D, false);
		Assert.Equal(0, p.experience);
		Assert.Equal(1, g.failTimes);
		// missionPrecess may still be null on a fresh save, which this check allows.
		Assert.True(p.missionPrecess == null || !p.missionPrecess[4]);
		Assert.Equal(cash0, p.resource.cash);
		Assert.Equal(items, g.getPackItemNum("300001"));
		Assert.Equal("score_D", s.rankSprite.spriteName);
		Assert.Equal("score_mission_failed", s.missionSuccessOrFailSprite.spriteName);
		// After five seconds the screen can close, and a loss offers no extra reward.
		Host.Run(5);
		Assert.True(s.canClose);
		Assert.False(s.exMissionRewardObject.activeSelf);
	}

	[Theory]
	[InlineData(MissionReward.Rank.S, 420, 1)]
	[InlineData(MissionReward.Rank.A, 336, 0)]
	[InlineData(MissionReward.Rank.B, 308, 0)]
	[InlineData(MissionReward.Rank.C, 280, 0)]
	public void RankScalesCashNotGold(MissionReward.Rank rank, int cash, int gets) {
		Open(6, rank);
		Assert.Equal(new[] { 3, cash }, new[] { p.resource.gold - gold0, p.resource.cash - cash0 });
		Assert.Equal(gets, Task(DailyTaskController.Type.GETS));
	}

	[Fact]
	public void LevelupShowsAwardGrantsItAndHandsOnTheUnlockedWeapon() {
		// 290 plus mission 13's 64 exp is 354, which reaches level 3 (the Equip tests put level 3
		// at 300).
		p.experience = 290;
		int items = g.getPackItemNum("300004");
		Open(13, MissionReward.Rank.C);
		Assert.Equal(3, p.GetLevel());
		// The score scene passes on the weapon unlocked at the new level through transmitObject.
		Assert.Equal("20002", ((UserWeapon)LevelController.GetInstance().transmitObject).id);
		Host.Run(4);
		LevelupController up = GameObject.Find("Levelup").GetComponent<LevelupController>();
		Assert.Same(g.levelupAwardConfiguration.levelupAwards[1], up.award);
		Assert.Equal(new[] { "x2", "x2000", "x2" }, up.itemParent.GetComponentsInChildren<LevelupItemController>().Select(i => i.numLabel.text));
		Assert.Equal(items + 2, g.getPackItemNum("300004"));
		// Rank C keeps the 420 cash, and the award adds 2 gold and 2000 cash on top of it.
		Assert.Equal(new[] { 2, 420 + 2000 }, new[] { p.resource.gold - gold0, p.resource.cash - cash0 });
		Tap("Background");
		Host.Step();
		// While Levelup is open, a background tap does nothing; closing the popup lets the screen
		// close again.
		Assert.False(s.canClose);
		Tap("Levelup/Close");
		Host.Step();
		Assert.True(s.canClose);
		Assert.Null(GameObject.Find("Levelup"));
	}

	/// <summary>
	/// Sets how many extra rewards were taken before, then runs the clock until the offer appears.
	/// </summary>
	void OpenExReward(int times) {
		p.tutorialsState = 49;
		p.timeOfExMissionReward = times;
		Open(6, MissionReward.Rank.C);
		Host.Run(4);
		Assert.True(s.exMissionRewardObject.activeSelf);
	}

	[Fact]
	public void ExRewardPickGrantsOnceAndBuyAllStaysUnpaid() {
		Host.Seed(3);
		OpenExReward(1);
		int cash = p.resource.cash;
		Tap("ExMissionReward/Slot2");
		int won = p.resource.cash - cash;
		// One slot pays between 200 and 899 cash and its label shows the amount; later taps, on
		// the same slot or another, pay nothing.
		Assert.InRange(won, 200, 899);
		Assert.Equal("x" + won, Text("ExMissionReward/Slot2/Label"));
		Tap("ExMissionReward/Slot2");
		Tap("ExMissionReward/Slot0");
		Assert.Equal(cash + won, p.resource.cash);
		// Buy all only starts a payment with the ft_zas_mr sku. With no PaySuccess, the cash and
		// the counter stay as they were and the offer remains open.
		Tap("ExMissionReward/Btn");
		Host.Step();
		Assert.Contains("PurchasePay ft_zas_mr", ThirdPartUtil.calls);
		Assert.Equal(cash + won, p.resource.cash);
		Assert.Equal(1, p.timeOfExMissionReward);
		Assert.NotNull(GameObject.Find("ExMissionReward"));
	}

	[Fact]
	public void FreeExRewardGrantsTheSumOfAllSlots() {
		Host.Seed(5);
		// With a count of 0, a slot tap pays nothing; the button then grants the sum of all five
		// labels for free and closes the offer.
		OpenExReward(0);
		int cash = p.resource.cash;
		Tap("ExMissionReward/Slot1");
		Assert.Equal(cash, p.resource.cash);
		// Substring(1) drops the leading x from labels such as x350.
		int sum = Enumerable.Range(0, 5).Sum(i => int.Parse(Text("ExMissionReward/Slot" + i + "/Label").Substring(1)));
		Tap("ExMissionReward/Btn");
		Host.Step();
		Assert.Equal(cash + sum, p.resource.cash);
		Assert.Equal(1, p.timeOfExMissionReward);
		Assert.Null(GameObject.Find("ExMissionReward"));
	}

	[Fact]
	public void ChristmasDropIsAddedAndShown() {
		g.isChris = true;
		p.tutorialsState = 49;
		p.hasPlayedInChris = 1;
		Host.Seed(4);
		ChrisResource before = p.chrisResource;
		Open(13, MissionReward.Rank.B);
		ChrisResource c = s.chrisResource;
		// Seed 4 drops 2 snow and 1 gingerbread. The screen lists only the nonzero kinds, so
		// Chris0 and Chris1 show and there is no Chris2.
		Assert.Equal(new[] { 0, 2, 0, 1 }, new[] { c.hat, c.snow, c.tree, c.gingerbread });
		Assert.Equal(new[] { before.snow + 2, before.gingerbread + 1 }, new[] { p.chrisResource.snow, p.chrisResource.gingerbread });
		Assert.Equal("snow", GameObject.Find("Chris0/Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("1", Text("Chris1/Value"));
		Assert.Null(GameObject.Find("Slots/Chris2"));
	}

	[Fact]
	public void FirstChristmasPlayGivesOnlyAHat() {
		g.isChris = true;
		p.tutorialsState = 49;
		// Without hasPlayedInChris set, the drop is a single hat.
		Open(6, MissionReward.Rank.A);
		Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { s.chrisResource.hat, s.chrisResource.snow, s.chrisResource.tree, s.chrisResource.gingerbread });
		Assert.Equal("hat", GameObject.Find("Chris0/Icon").GetComponent<UISprite>().spriteName);
		Assert.Null(GameObject.Find("Slots/Chris1"));
	}
}
