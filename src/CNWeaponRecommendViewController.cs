/*
 * A timed offer popup for the P90 weapon. Start fills the price, name and stat bars from that
 * weapon. Update counts down 30 minutes from the stored cnWeaponRecommendStartTime and writes
 * H:MM:SS into content. The popup hides itself when IMSI is not one of four listed values, when
 * the stored start is zero or less or lies in the future, when the window has run out, or once a
 * P90 is owned. OnBuy requests a purchase only when isInstallFreedom is off and no P90 is owned,
 * and closes the popup in every case.
 */
using UnityEngine;

public class CNWeaponRecommendViewController : MonoBehaviour
{
    public GameEntry gameEntry;
    private UserWeapon weapon;
    public UISprite itemSprite;
    public UILabel name;
    public UILabel price;
    public UISprite priceSprite;
    public UISprite weaponSprite;
    public WeaponUIProgress damageProgress;
    public WeaponUIProgress accProgress;
    public WeaponUIProgress fireProgress;
    public WeaponUIProgress reloadProgress;
    public WeaponUIProgress clipProgress;
    public UISprite damageProgressBg;
    public UISprite accProgressBg;
    public UISprite fireProgressBg;
    public UISprite reloadProgressBg;
    public UISprite clipProgressBg;
    public UILabel damageLabel;
	public UILabel content;
    public float maxProcessBgWidth = (416-212);

    // Use this for initialization
    void Start()
    {
		
		UserWeapon w = GameSetting.GetInstance().weaponWithName("P90");
        setWeaponInfo(w);
		
    }

   

    public void OnClose()
    {
        Destroy(gameObject);
    }

    public void setWeaponInfo(UserWeapon w)
    {
        weapon = w;
        if (w.nextLevelResource.gold > 0)
        {
            priceSprite.spriteName = "gold";
            price.text = w.nextLevelResource.gold.ToString();
        }
        else
        {
            priceSprite.spriteName = "cash";
            price.text = w.nextLevelResource.cash.ToString();
        }
        name.text = w.showName;
        // Shows the current damage, not the next level's.
        damageLabel.text = weapon.Rdamage.ToString();
        damageProgress.rate = weapon.Rdamage;
        accProgress.rate = weapon.Racc;
        fireProgress.rate = weapon.RfireRate;
        reloadProgress.rate = weapon.RreloadRate;
        clipProgress.rate = weapon.Rammo;

        damageProgress.nextLevelRate = 0;
        accProgress.nextLevelRate = 0;
        fireProgress.nextLevelRate = 0;
        reloadProgress.nextLevelRate = 0;
        clipProgress.nextLevelRate = 0;

        weaponSprite.spriteName = weapon.name;


        // Width is the max rate times maxProcessBgWidth plus 12. For example, a maxRacc of 1 gives
        // 1*204+12 = 216.
        damageProgressBg.transform.localScale = new Vector3(w.maxRdamage * maxProcessBgWidth + 12, 13, 0);

        accProgressBg.transform.localScale = new Vector3(w.maxRacc * maxProcessBgWidth + 12, 13, 0);

        fireProgressBg.transform.localScale = new Vector3(w.maxRfireRate * maxProcessBgWidth + 12, 13, 0);

        reloadProgressBg.transform.localScale = new Vector3(w.maxRreloadRate * maxProcessBgWidth + 12, 13, 0);

        clipProgressBg.transform.localScale = new Vector3(w.maxRammo * maxProcessBgWidth + 12, 13, 0);

    }

    public void OnBuy()
    {

        if (weapon != null)
        {
            // Buying is skipped when isInstallFreedom is set or a P90 is already owned.
            if (!GameSetting.GetInstance().isInstallFreedom && !GameSetting.GetInstance().weaponWithName("P90").hasWeapon())
            {
                ThirdPartUtil.PurchasePay("ft_zas_p90");
            }
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
	void Update () {
		
		if(GameSetting.GetInstance().IMSI!="MM"&&GameSetting.GetInstance().IMSI!="UNICOM"&&GameSetting.GetInstance().IMSI!="EGAME"&&GameSetting.GetInstance().IMSI!="CM") {
			gameObject.SetActive(false);
		}
		
        // Both times become whole seconds via ticks / TicksPerMillisecond / 1000. The stored start
        // string must hold a tick count, or long.Parse throws.
        long currentTimeInSeconds = (System.DateTime.Now.ToLocalTime().Ticks / System.TimeSpan.TicksPerMillisecond / 1000);
        long startTimeInSeconds = (long.Parse(GameSetting.GetInstance().playerConfiguration.cnWeaponRecommendStartTime) / System.TimeSpan.TicksPerMillisecond / 1000);

        long passed = currentTimeInSeconds - startTimeInSeconds;

        // A start of zero or less means no window is stored, and a negative difference means the
        // start lies in the future.
        if (passed < 0 || startTimeInSeconds <= 0 || GameSetting.GetInstance().weaponWithName("P90").hasWeapon())
        {
            gameObject.SetActive(false);
            return;
        }


        // Gives the seconds left in the 1800-second window; for example, passed 125 gives 1675.
        long delta = 30 * 60 - passed;

        // Once the window is over, the popup hides and skips the rest of the update.
        if (delta < 0)
        {
            Debug.Log("delta<0:" + delta+" passed:"+passed);
            gameObject.SetActive(false);
            delta = 0;
            return;
        }

        int hours = 0; int min = 0; int sec = 0;
        if (delta > 0)
        {
            // For 1675 seconds this gives hours 0, min 27 and sec 55, shown as 0:27:55. Hours are
            // not zero-padded.
            hours = (int)delta / 60 / 60;
            min = (int)(delta / 60 % 60);
            sec = (int)(delta % 60);

        }

        string hourStr = hours.ToString();
        string minStr = min.ToString();
        string secStr = sec.ToString();


        if (minStr.Length == 1)
        {
            minStr = "0" + minStr;
        }
        if (secStr.Length == 1)
        {
            secStr = "0" + secStr;
        }

        content.text = hourStr + ":" + minStr + ":" + secStr;

        // Escape is checked only when no early return hid the popup, and only after the tutorial
        // is over.
        if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
            OnClose();
    }
}
