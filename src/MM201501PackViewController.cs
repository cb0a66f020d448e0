/*
 * Offers a fixed item pack. OnBuy grants 10 normalGrenade, 20 timeFreeze, 20 headLargen and 5
 * healthRecover, marks hasGetMM201501Pack, saves and closes. OnClose, or Escape after the
 * tutorials, closes without granting anything.
 */
using UnityEngine;

public class MM201501PackViewController : MonoBehaviour {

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
	public void OnBuy()
	{
		GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.normalGrenade,10);
		GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.timeFreeze,20);
		GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.headLargen,20);
		GameSetting.GetInstance().rewardItems(GameSetting.GetInstance().weaponConfiguration.healthRecover,5);
		// The flag is set before save, so it is stored together with the items.
		GameSetting.GetInstance().playerConfiguration.hasGetMM201501Pack=true;
		GameSetting.GetInstance().save();
		Destroy(gameObject);
	}
	public void OnClose()
	{
		Destroy(gameObject);
	}
}
