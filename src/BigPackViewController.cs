/*
 * A big-pack offer popup. On start, it shows hasProofItemObject only if getPackItemNum for the id
 * of bulletProofs[2] is above 0. Each frame, it hides itself unless IMSI is one of four listed
 * values.
 */
using UnityEngine;

public class BigPackViewController : MonoBehaviour {
	public GameObject hasProofItemObject;
	// Use this for initialization
	void Start () {
		if(GameSetting.GetInstance().getPackItemNum(GameSetting.GetInstance().weaponConfiguration.bulletProofs[2].id)>0) {
			hasProofItemObject.SetActive(true);
		} else {
			hasProofItemObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameSetting.GetInstance().IMSI!="MM"&&GameSetting.GetInstance().IMSI!="UNICOM"&&GameSetting.GetInstance().IMSI!="EGAME"&&GameSetting.GetInstance().IMSI!="CM") {
			gameObject.SetActive(false);
		}
		
		if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
			OnClose();
	}
	
	public void OnBuy() {
		// The purchase request is skipped when isInstallFreedom is set, and the popup stays open
		// either way.
		if(!GameSetting.GetInstance().isInstallFreedom) {
			ThirdPartUtil.PurchasePay("ft_zas_bigpack_1");
		}
    }
	
	public void OnClose() {
    	Destroy(this.gameObject);
	}   
}
