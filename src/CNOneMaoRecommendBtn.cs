using UnityEngine;

public class CNOneMaoRecommendBtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
		 // Start sets visibility from the setting; Update can only hide it afterwards.
		 gameObject.SetActive(GameSetting.GetInstance().isShowOneMaoBtn);        
	}
	
	// Update is called once per frame
	void Update () {
		// This list leaves out EGAME, unlike the other bundle panels.
		if(GameSetting.GetInstance().IMSI!="MM"&&GameSetting.GetInstance().IMSI!="UNICOM"&&GameSetting.GetInstance().IMSI!="CM") {
			gameObject.SetActive(false);
		}
		// Hidden for good once the pack has been bought.
		if(GameSetting.GetInstance().playerConfiguration.hasBuyOneMaoPack) {
			gameObject.SetActive(false);
		}
	}
}
