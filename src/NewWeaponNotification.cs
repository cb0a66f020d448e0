/*
 * Fills a popup card for one UserWeapon and lets the player act on it. setWeaponInfo writes the
 * weapon's price, name, sprite, stat bars, bar backgrounds and stars. OnBuy hands the weapon to
 * the weapon manager through LevelController and then destroys the popup. Escape closes the popup
 * only once tutorials are over.
 */
using UnityEngine;

public class NewWeaponNotification : MonoBehaviour {
	public GameEntry gameEntry;
	
	/// <summary>
	/// Stays null until setWeaponInfo runs; if it is still null, OnBuy only destroys the popup.
	/// </summary>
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
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {		
			if(GameSetting.GetInstance().isTutorialsOver) {
				OnClose();	
			}
		}
	}
	
	public void OnClose() {
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Background length in pixels for a stat whose maximum is 1; setWeaponInfo scales it by each
	/// maximum.
	/// </summary>
	public float maxProcessBgWidth = 204f;
	
	public void setWeaponInfo(UserWeapon w) {
		this.weapon = w;
		// Gold is shown whenever the next-level cost has any gold; otherwise the cash cost is
		// shown, even when it is zero.
		if(w.nextLevelResource.gold > 0) {
			this.priceSprite.spriteName = "gold";
			this.price.text = 	this.weapon.nextLevelResource.gold + "";
		} else {
			this.priceSprite.spriteName = "cash";
			this.price.text = 	this.weapon.nextLevelResource.cash + "";
		}
		this.name.text = 	this.weapon.showName;
		
		this.damageLabel.text = this.weapon.Rdamage.ToString();
		
		this.accProgress.rate =  (float)this.weapon.Racc;
		this.fireProgress.rate = 	(float)this.weapon.RfireRate;
		this.reloadProgress.rate =	 (float)this.weapon.RreloadRate;
		this.clipProgress.rate =	(float)this.weapon.Rammo;
		
		
		// Setting every next-level rate to zero means no upgrade preview appears on the bars.
		this.damageProgress.nextLevelRate = 0f;
		this.accProgress.nextLevelRate = 0f;
		this.fireProgress.nextLevelRate = 0f;
		this.reloadProgress.nextLevelRate = 0f;
		this.clipProgress.nextLevelRate = 0f;
		
		
		this.weaponSprite.spriteName = this.weapon.name;
		
		// Each background is the stat's maximum times maxProcessBgWidth plus 12, at a fixed height
		// of 13; for example, a maximum of 0.5 gives 0.5 * 204 + 12 = 114.
		this.damageProgressBg.transform.localScale = new Vector3(
			(float)w.maxRdamage * maxProcessBgWidth + 12f,
			13f,
			0f);
		
		this.accProgressBg.transform.localScale = new Vector3(
			(float)w.maxRacc * maxProcessBgWidth + 12f,
			13f,
			0f);
		
		this.fireProgressBg.transform.localScale = new Vector3(
			(float)w.maxRfireRate * maxProcessBgWidth + 12f,
			13f,
			0f);
		
		this.reloadProgressBg.transform.localScale = new Vector3(
			(float)w.maxRreloadRate * maxProcessBgWidth + 12f,
			13f,
			0f);
		
		this.clipProgressBg.transform.localScale = new Vector3(
			(float)w.maxRammo * maxProcessBgWidth + 12f,
			13f,
			0f);
		
		this.star.setStar(this.weapon.maxLevel, 0);
		
	}
	
	public void OnBuy() {
		if(this.weapon != null) {
			// The weapon is stored in transmitObject before OnWeaponManager is called, so it is
			// already in place when that call runs.
			LevelController.GetInstance().transmitObject = this.weapon;
			gameEntry.OnWeaponManager();
		}
		
		Destroy(this.gameObject);
	}
}
