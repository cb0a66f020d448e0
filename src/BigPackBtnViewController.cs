using UnityEngine;

public class BigPackBtnViewController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The bundle button stays visible only for the listed IMSI values; anything else hides it.
		if(GameSetting.GetInstance().IMSI!="MM"&&GameSetting.GetInstance().IMSI!="UNICOM"&&GameSetting.GetInstance().IMSI!="EGAME"&&GameSetting.GetInstance().IMSI!="CM") {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
