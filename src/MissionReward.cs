using UnityEngine;

// What a finished mission hands to the score scene through LevelController.transmitObject.
public class MissionReward
{
	public enum Rank
	{
		S,
		A,
		B,
		C,
		D
	}

	public StaticMissionContent.Mission mission;
	public bool isSuccess;
	public Rank rank;
	public int time;
	public int kills;
	public int headshots;
	public int headshotCash;
	public int exp;
	public int lostHP;
	public Resource resource;
}
