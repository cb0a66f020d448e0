/*
 * Mission detail pop-up. UpdateUI fills in the description, the recommended weapon (hidden when
 * none is found), the scene picture, reward slots in the order cash, gold, item, and the
 * difficulty pips. OnStart hands the mission to LevelController, loads its scene through the
 * loading screen and reports the start to DCLevels with the mission's index. OnGotoRecomendWeapon
 * opens the weapon scene with the weapon passed through transmitObject.
 */
using UnityEngine;

public class MissionInfoController : MonoBehaviour {
	public StaticMissionContent.Mission mission;
	public UILabel missionDescription;
	public UISprite recommendWeaponSprite;
	public UISprite missionScenSprite;
	public GameObject[] rewardSlotObjects;
	public UISprite[] rewardSlotSprites;
	public UILabel[] rewardSlotLabels;
	public UISprite[] difficultySprites;
	public GameObject recommendObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)&& GameSetting.GetInstance().isTutorialsOver)
		{
			OnClose();
		}
	}
	public void UpdateUI()
	{
		// With no mission, the UI is left as it is.
		if(mission!=null)
		{
			missionDescription.text=WordManager.Trim(mission.missionDescription);
			UserWeapon weapon=null;
			// Ids of length 0 or 1 count as no recommendation.
			if(mission.recommendWeapon!=null && mission.recommendWeapon.Length>1)
			{
				weapon=GameSetting.GetInstance().weaponWithId(mission.recommendWeapon);
			}
			if(weapon!=null)
			{
				recommendWeaponSprite.spriteName=weapon.name;
				recommendObj.SetActive(true);
			}else
			{
				recommendObj.SetActive(false);
			}
			missionScenSprite.spriteName=mission.scenShortcut;
			// slotIndex counts filled slots. Example: cash 500, no gold and a known item fill slot
			// 0 with cash and slot 1 with the item, and the later slots are hidden. The three slot
			// arrays need as many entries as there are rewards.
			int slotIndex=0;
			if(mission.cash>0)
			{
				rewardSlotObjects[slotIndex].SetActive(true);
				rewardSlotSprites[slotIndex].spriteName="cash";
				rewardSlotLabels[slotIndex].text=mission.cash+"";
				slotIndex++;
			}
			if(mission.gold>0)
			{
				rewardSlotObjects[slotIndex].SetActive(true);
				rewardSlotSprites[slotIndex].spriteName="gold";
				rewardSlotLabels[slotIndex].text=mission.gold+"";
				slotIndex++;
			}
			// reward_item_id is read with no null check, so it must be at least an empty string.
			if(mission.reward_item_id.Length>0)
			{
				string itemId=mission.reward_item_id;
				WeaponConfiguration.ShopItem item=null;
				// The id is compared with each known shop item in turn. An id that matches none
				// leaves item null, and no slot is used.
				if(itemId==GameSetting.GetInstance().weaponConfiguration.normalGrenade.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.normalGrenade;
					
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.highGrenade.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.highGrenade;
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.burnGrenade.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.burnGrenade;
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.healthRecover.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.healthRecover;
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.timeFreeze.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.timeFreeze;
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.headLargen.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.headLargen;
				}
				if(itemId==GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget.id)
				{
					item=GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
				}
				if(item!=null)
				{
					rewardSlotObjects[slotIndex].SetActive(true);
					rewardSlotSprites[slotIndex].spriteName=item.altasName;
					rewardSlotLabels[slotIndex].text=mission.reward_item_num+"";
					slotIndex++;
				}
			}
			// Slots past the last reward are hidden.
			for(int i=slotIndex;i<rewardSlotObjects.Length;i++)
			{
				rewardSlotObjects[i].SetActive(false);
			}
			for(int i=0;i<difficultySprites.Length;i++)
			{
				// Example: difficulty 3 with five pips gives three red and two gray.
				if(i<mission.difficulty)
				{
					difficultySprites[i].spriteName="missionDifficultyGrayRed";
				}else
				{
					difficultySprites[i].spriteName="missionDifficultyGray";
				}
			}
		}
	}
	public void OnClose()
	{
		Destroy(gameObject);
	}
	public void OnStart()
	{
		// nextMission is set before the load is requested.
		LevelController.nextMission=mission;
		LevelController.GetInstance().loadLevelWithLoadingScen(mission.scen);
		// Missions are matched by reference; if none matches, index 0 is reported.
		int missionIndex=0;
		for(int i=0;i<GameSetting.GetInstance().staticMissionContent.missions.Length;i++)
		{
			if(GameSetting.GetInstance().staticMissionContent.missions[i]==mission)
			{
				missionIndex=i;
			}
		}
		DCLevels.begin(missionIndex,mission.missionName);
	}
	public void OnGotoRecomendWeapon()
	{
		UserWeapon weapon=null;
		// Uses the same rule as UpdateUI: ids of length 0 or 1 mean there is nothing to open.
		if(mission.recommendWeapon!=null && mission.recommendWeapon.Length>1)
		{
			weapon=GameSetting.GetInstance().weaponWithId(mission.recommendWeapon);
		}
		if(weapon!=null)
		{
			LevelController.GetInstance().transmitObject=weapon;
			LevelController.GetInstance().loadLevel("weapon");
		}
	}
}
