/*
 * A slot picker for one weapon. OnSelectLeft puts it in mainWeapon, and OnSelectRight puts it in
 * secondWeapon if the right slot is unlocked. updateData then redraws both slot sprites and
 * refreshes weaponManagerLogic. The caller must set the weapon property before a selection is
 * made.
 */
using UnityEngine;

public class ChooseEquipIndexController : MonoBehaviour {
    private UserWeapon _weapon;

    public WeaponManagerLogic weaponManagerLogic;
    public UISprite leftSprite;
    public UISprite rightSprite;
    public UISprite leftBg;
    public UISprite rightBg;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
            OnClose();
	}

    public UserWeapon weapon {
        get {
            return this._weapon;
        }
        set {
            this._weapon = value;
        }
    }
    
    public void OnSelectLeft(){
		GameSetting.GetInstance().mainWeapon = weapon;
		updateData();
    }

    public void OnSelectRight()
    {
            // If unlockState is below 1, the unlock dialog is shown and this picker is destroyed
            // instead of assigning the weapon.
            if (GameSetting.GetInstance().playerConfiguration.rightWeapon.unlockState < 1)
            {
                weaponManagerLogic.ShowUnlockRightWeaponSlot();
            	Destroy(gameObject);
                return;
            }
            GameSetting.GetInstance().secondWeapon = weapon;
            updateData();
    }
	
	/// <summary>
	/// Each slot shows its weapon's sprite on innerFrame, or an empty background when the slot is
	/// unset.
	/// </summary>
	public void updateData() {
		
		if(GameSetting.GetInstance().mainWeapon!=null) {
			leftSprite.gameObject.SetActive(true);
			leftSprite.spriteName = GameSetting.GetInstance().mainWeapon.name;
			leftBg.spriteName = "innerFrame";
		} else {
			leftSprite.gameObject.SetActive(false);
			leftBg.spriteName = "empty";
		}
		
		if(GameSetting.GetInstance().secondWeapon!=null) {
			rightSprite.gameObject.SetActive(true);
			rightSprite.spriteName = GameSetting.GetInstance().secondWeapon.name;
			rightBg.spriteName = "innerFrame";
		} else {
			rightSprite.gameObject.SetActive(false);
			rightBg.spriteName = "empty";
			
			// An empty right slot that is still locked shows the lockWeapon sprite on innerFrame
			// instead of staying hidden.
			if(GameSetting.GetInstance().playerConfiguration.rightWeapon.unlockState <= 0) {
				rightSprite.gameObject.SetActive(true);
                if (rightSprite.spriteName != "lockWeapon")
                {
                    rightSprite.spriteName = "lockWeapon";
                }
				rightBg.spriteName = "innerFrame";
                rightSprite.MakePixelPerfect();
			}
		}
        // MakePixelPerfect runs on every path, resizing the right sprite to match its current
        // image.
        rightSprite.MakePixelPerfect();
		weaponManagerLogic.updateWeaponData(false);
	}


    /// <summary>
    /// Closing refreshes weaponManagerLogic without changing either slot.
    /// </summary>
    public void OnClose()
    {
        weaponManagerLogic.updateWeaponData(false);
        Destroy(gameObject);
    }
}
