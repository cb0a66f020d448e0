/*
 * A weapon gift popup. setWeaponInfo fills the price, name, current damage, stat bars and stars
 * from a UserWeapon. OnBuy hands that weapon to LevelController and starts loading the ChrisWeapon
 * level asynchronously before closing. If setWeaponInfo was never called, OnBuy only closes.
 */
using UnityEngine;

public class ChrisShopGiftWeapon : MonoBehaviour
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
    public UIWeaponStarController star;
    public UILabel damageLabel;
    public UILabel descriptionLabel;

    /// <summary>
    /// Equals 204 and scales the stat background widths.
    /// </summary>
    public float maxProcessBgWidth = (416-212);
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Escape closes the popup only after the tutorial is over.
        if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
            OnClose();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }

    public void setWeaponInfo(UserWeapon w)
    {
        weapon = w;
        // A positive next-level gold cost shows the gold sprite and amount; otherwise the cash
        // amount is shown.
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
        // The label shows the current Rdamage, the same value as the damage bar's rate.
        damageLabel.text = weapon.Rdamage.ToString();
        damageProgress.rate = weapon.Rdamage;
        accProgress.rate = weapon.Racc;
        fireProgress.rate = weapon.RfireRate;
        reloadProgress.rate = weapon.RreloadRate;
        clipProgress.rate = weapon.Rammo;

        // Next-level previews are zeroed, so only the current rates are drawn.
        damageProgress.nextLevelRate = 0;
        accProgress.nextLevelRate = 0;
        fireProgress.nextLevelRate = 0;
        reloadProgress.nextLevelRate = 0;
        clipProgress.nextLevelRate = 0;

        weaponSprite.spriteName = weapon.name;


        // Width is the max rate times 204 plus 12, at height 13. For example, a maxRfireRate of
        // 0.25 gives 63.
        damageProgressBg.transform.localScale = new Vector3(w.maxRdamage * maxProcessBgWidth + 12, 13, 0);

        accProgressBg.transform.localScale = new Vector3(w.maxRacc * maxProcessBgWidth + 12, 13, 0);

        fireProgressBg.transform.localScale = new Vector3(w.maxRfireRate * maxProcessBgWidth + 12, 13, 0);

        reloadProgressBg.transform.localScale = new Vector3(w.maxRreloadRate * maxProcessBgWidth + 12, 13, 0);

        clipProgressBg.transform.localScale = new Vector3(w.maxRammo * maxProcessBgWidth + 12, 13, 0);


        star.setStar(weapon.maxLevel, 0);
    }

    public void OnBuy()
    {

        if (weapon != null)
        {
			// transmitObject is set before the load call, so it carries this weapon into the
			// ChrisWeapon load.
			LevelController.GetInstance().transmitObject = weapon;
            LevelController.GetInstance().loadLevelAsync("ChrisWeapon");
        }
        Destroy(gameObject);
    }
}
