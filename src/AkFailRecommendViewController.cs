/*
 * A popup that shows one of two button labels depending on isPurchseShowGet. OnBuy requests a
 * purchase and closes the popup at once.
 */
using UnityEngine;

public class AkFailRecommendViewController : MonoBehaviour {
	public UILabel btnWord1;
	public UILabel btnWord2;

	// Use this for initialization
	void Start () {
		if(GameSetting.GetInstance().isPurchseShowGet) {
			btnWord1.gameObject.SetActive(true);
			btnWord2.gameObject.SetActive(false);
		} else {
			btnWord1.gameObject.SetActive(false);
			btnWord2.gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The popup is destroyed without waiting for the purchase result.
	/// </summary>
	public void OnBuy() {
		ThirdPartUtil.PurchasePay("ft_zas_akpkg");
		Destroy(this.gameObject);
    }   
	
	public void OnClose() {
    	Destroy(this.gameObject);
	} 
}
