/*
 * Fills a side-by-side comparison popup for two weapons, and closes it on Escape or OnClose by
 * destroying its own object. UpdateData does nothing unless both leftWeapon and rightWeapon are
 * set. It then writes, for each side, the sprite, name, star level, damage text and five stat bars
 * fed from Rdamage, Racc, RfireRate, RreloadRate and Rammo. Each bar's background track is sized
 * from the matching max value.
 */
using UnityEngine;

public class EquipWeaponCompareManager : MonoBehaviour {

    public UserWeapon leftWeapon;

    public UserWeapon rightWeapon;

    public UISprite leftWeaponSprite;

    public WeaponUIProgress ldp;
    public WeaponUIProgress lap;
    public WeaponUIProgress lfp;
    public WeaponUIProgress lrp;
    public WeaponUIProgress lcp;

    public UISprite rightWeaponSprite;

    public WeaponUIProgress rdp;
    public WeaponUIProgress rap;
    public WeaponUIProgress rfp;
    public WeaponUIProgress rrp;
    public WeaponUIProgress rcp;

    public UISprite ldg;
    public UISprite lag;
    public UISprite lfg;
    public UISprite lrg;
    public UISprite lcg;

    public UISprite rdg;
    public UISprite rag;
    public UISprite rfg;
    public UISprite rrg;
    public UISprite rcg;

    public UILabel nameLeft;

    public UILabel nameRight;

    public UIWeaponStarController starLeft;
    public UIWeaponStarController starRight;

    public UILabel damageL;
    public UILabel damageR;

    public float maxProcessBgWidth = 204;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Escape closes the popup only once the tutorials are over.
        if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
        {
            OnClose();
        }
	}

    public void UpdateData()
    {
        if (leftWeapon != null && rightWeapon != null)
        {
            leftWeaponSprite.spriteName = leftWeapon.name;
            // The label shows the same Rdamage number that is fed to the damage bar's rate.
            damageL.text = leftWeapon.Rdamage.ToString();
            ldp.rate = leftWeapon.Rdamage;
            lap.rate = leftWeapon.Racc;
            lfp.rate = leftWeapon.RfireRate;
            lrp.rate = leftWeapon.RreloadRate;
            lcp.rate = leftWeapon.Rammo;
            // nextLevelRate is zeroed on every bar, so the bars show only the current values and
            // no next-level value.
            ldp.nextLevelRate = 0;
            lap.nextLevelRate = 0;
            lfp.nextLevelRate = 0;
            lrp.nextLevelRate = 0;
            lcp.nextLevelRate = 0;

            // Each track's x scale is the weapon's max value times maxProcessBgWidth plus 8, with
            // a fixed height of 13. For example, a max of 0.5 with the default 204 gives 0.5 × 204
            // + 8 = 110.
            ldg.transform.localScale = new Vector3(leftWeapon.maxRdamage * maxProcessBgWidth + 8, 13, 0);
            lag.transform.localScale = new Vector3(leftWeapon.maxRacc * maxProcessBgWidth + 8, 13, 0);
            lfg.transform.localScale = new Vector3(leftWeapon.maxRfireRate * maxProcessBgWidth + 8, 13, 0);
            lrg.transform.localScale = new Vector3(leftWeapon.maxRreloadRate * maxProcessBgWidth + 8, 13, 0);
            lcg.transform.localScale = new Vector3(leftWeapon.maxRammo * maxProcessBgWidth + 8, 13, 0);

            rightWeaponSprite.spriteName = rightWeapon.name;
            damageR.text = rightWeapon.Rdamage.ToString();
            rdp.rate = rightWeapon.Rdamage;
            rap.rate = rightWeapon.Racc;
            rfp.rate = rightWeapon.RfireRate;
            rrp.rate = rightWeapon.RreloadRate;
            rcp.rate = rightWeapon.Rammo;
            rdp.nextLevelRate = 0;
            rap.nextLevelRate = 0;
            rfp.nextLevelRate = 0;
            rrp.nextLevelRate = 0;
            rcp.nextLevelRate = 0;

            rdg.transform.localScale = new Vector3(rightWeapon.maxRdamage * maxProcessBgWidth + 8, 13, 0);
            rag.transform.localScale = new Vector3(rightWeapon.maxRacc * maxProcessBgWidth + 8, 13, 0);
            rfg.transform.localScale = new Vector3(rightWeapon.maxRfireRate * maxProcessBgWidth + 8, 13, 0);
            rrg.transform.localScale = new Vector3(rightWeapon.maxRreloadRate * maxProcessBgWidth + 8, 13, 0);
            rcg.transform.localScale = new Vector3(rightWeapon.maxRammo * maxProcessBgWidth + 8, 13, 0);

            nameLeft.text = leftWeapon.showName;
            nameRight.text = rightWeapon.showName;

            starLeft.setStar(leftWeapon.maxLevel, leftWeapon.level);
            starRight.setStar(rightWeapon.maxLevel, rightWeapon.level);
        }
    }

    public void OnClose()
    {
        // Unity performs the Destroy at the end of the frame, and it removes the whole popup
        // together with its children.
        Destroy(gameObject);
    }

}
