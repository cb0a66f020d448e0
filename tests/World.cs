using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("World", DisableParallelization = true)]
public class WorldCollection { }

// Clears the engine's static world, the saved settings and the game's singletons before each test.
public static class World {
	public static void Reset() {
		Host.Reset();
		ThirdPartUtil.calls.Clear();
		DCGame.DCRecord.calls.Clear();
		ClearStatic(typeof(GameSetting), "mGameSetting");
		ClearStatic(typeof(LevelController), "instance");
		LevelController.nextMission = null;
		NGUITools.soundVolume = 1;
		Scenes.RegisterAll();
	}

	// The settings as the next start reads them.
	public static GameSetting Restart() {
		ClearStatic(typeof(GameSetting), "mGameSetting");
		return GameSetting.GetInstance();
	}

	public static void ClearStatic(System.Type type, string field) {
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
	}
}
