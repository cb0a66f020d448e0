/*
 * Sets the caption of the UILabel on its own object once, at Start, from GameSetting flags. Later
 * checks override earlier ones: getword or buyword first, then shortword, then btnword, then
 * detialWord. Finally it applies the configured info alpha and color.
 */
using UnityEngine;

public class ExMissionRewardBtnWord : MonoBehaviour {

    public string getword;
    public string buyword;

    public string shortword;

    public string btnword;

    public string detialWord;

	// Use this for initialization
	void Start () {

        UILabel label = GetComponent<UILabel>();

        if (GameSetting.GetInstance().isPurchseShowGet)
        {
            label.text = getword;
        }
        else
        {
            label.text = buyword;
        }

        // Null or empty overrides are skipped so the earlier caption stays; detialWord is applied
        // without that check.
        if (GameSetting.GetInstance().showExMissionRewardShowWord && shortword != null && shortword.Length > 0)
        {
            label.text = shortword;
        }

        if (GameSetting.GetInstance().showExMissionBtnBuyWithMoney && btnword != null && btnword.Length > 0)
        {
            label.text = btnword;
        }

        if (GameSetting.GetInstance().isExBuyBtnShowDetial)
        {
            label.text = detialWord;
        }

        label.alpha = GameSetting.GetInstance().inforAlpha;
        label.color = GameSetting.GetInstance().infoColor;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
