/*
 * A rating prompt. Closing it adds one showing to rateShowIndex; rating opens the store page and
 * sets hasRated. Both actions save and then destroy the prompt.
 */
using UnityEngine;

public class RateController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClose() {
		GameSetting.GetInstance().playerConfiguration.rateShowIndex ++;
		GameSetting.GetInstance().save();
		Destroy(this.gameObject);
	}
	
	public void OnRate() {
		Application.OpenURL("market://details?id=com.lantevan.sniperzombie");
		GameSetting.GetInstance().playerConfiguration.hasRated = true;
		GameSetting.GetInstance().save();
		Destroy(this.gameObject);
	}
}
