/*
 * A buy-confirm popup. setWeaponInfo fills the price, name, stat bars and stars from a UserWeapon.
 * OnBuy tries to buy that weapon, asks equipManagerLogic to show a shortage notice if it fails,
 * refreshes its table and then closes. setWeaponInfo must be called before OnBuy, or OnBuy only
 * closes the popup.
 */
using UnityEngine;

public class BuyConfirmLogic : MonoBehaviour
{
    public EquipManagerLogic equipManagerLogic;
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

    /// <summary>
    /// Equals 204 and scales each stat's maximum rate into a background width.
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
        // The price is shown in gold when the next-level gold cost is positive, otherwise in cash.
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
        priceSprite.MakePixelPerfect();
        name.text = w.showName;
        damageLabel.text = weapon.NextLevelRdamage.ToString();
        damageProgress.rate = weapon.Rdamage;
        accProgress.rate = weapon.Racc;
        fireProgress.rate = weapon.RfireRate;
        reloadProgress.rate = weapon.RreloadRate;
        clipProgress.rate = weapon.Rammo;

        // Next-level previews are zeroed, so the bars show only the current rates.
        damageProgress.nextLevelRate = 0;
        accProgress.nextLevelRate = 0;
        fireProgress.nextLevelRate = 0;
        reloadProgress.nextLevelRate = 0;
        clipProgress.nextLevelRate = 0;

        weaponSprite.spriteName = weapon.name;


        // Background width is the max rate times maxProcessBgWidth plus 12, at height 13. For
        // example, a maxRdamage of 0.5 gives 0.5*204+12 = 114.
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
            // When buy() returns false, the shortage popup opens with the next-level price. The
            // table is refreshed whether or not the purchase succeeded.
            if (!weapon.buy())
            {
                equipManagerLogic.ShowLuckOfMoney(weapon.nextLevelResource);
            }
            equipManagerLogic.UpdateDataInTable();
        }
        Destroy(gameObject);
    }
}
