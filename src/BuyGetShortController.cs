using UnityEngine;

public class BuyGetShortController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UILabel label = GetComponent<UILabel>();
		
		
		// Picks the same pp1 or pp2 word the long label uses for this setting.
		if(GameSetting.GetInstance().isPurchseShowGet) {
			label.text = GameSetting.GetInstance().wordManager.GetWord("pp1");
		} else {
			label.text = GameSetting.GetInstance().wordManager.GetWord("pp2");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
