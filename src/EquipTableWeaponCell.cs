/*
 * Renders one weapon row in the equipment table and routes its buttons to the equip manager.
 * updateData picks one of three states: owned (equip button), not owned but unlocked (buy button
 * with gloss), or locked (unlock button, lock icon with the unlock level, name shifted right). It
 * then shows or hides the compare and right buttons, based on the manager's last focused slot and
 * whether this weapon already fills that slot in GameSetting. The private isEquipBtn flag set by
 * updateData decides whether OnEquipOrBuy equips or opens the buy confirmation, so updateData must
 * run first.
 */
using UnityEngine;

public class EquipTableWeaponCell : MonoBehaviour {

    public EquipManagerLogic manager;

    public UILabel nameLabel;

    public UISprite weaponSprite;

    public UISprite rightBtnBg;

    public GameObject rightBtn;

    public UserWeapon weapon;

    public UISprite background;

    public GameObject compareBtn;

    public UIWeaponStarController weaponStarController;

    public GameObject lockItem;

    public UILabel lockLabel;

    public UISprite leftBg;

    private bool isEquipBtn;

    public UICalcExpression bg;

    public UICalcExpression left;

    public UICalcExpression right;

    public GameObject glossObject;

	// Use this for initialization
	void Start () {
        bg.buildStack();
        left.buildStack();
        right.buildStack();
        bg.CalcValues();
        left.CalcValues();
        right.CalcValues();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Until updateData has run, isEquipBtn is false, so a click opens the buy confirmation.
    /// </summary>
    public void OnEquipOrBuy()
    {
        if (isEquipBtn)
        {
            manager.OnEquipWeapon(weapon);
        }
        else
        {
            manager.showBuyConfirm(weapon);
        }
    }

    public void OnShowDetial()
    {

    }

    public void OnIntoWeaponView()
    {
        // The weapon is handed over through the level controller's transmitObject before the
        // weapon level is loaded.
        LevelController.GetInstance().transmitObject = weapon;
        LevelController.GetInstance().loadLevel("weapon");
    }

    public void updateData()
    {
        if (weapon != null && manager != null)
        {
            nameLabel.text = weapon.showName;
            weaponSprite.spriteName = weapon.name;
            weaponStarController.setStar(weapon.maxLevel, weapon.level);
            // hasWeapon is checked before isLocked, so an owned weapon shows the equip button even
            // if isLocked is set.
            if (weapon.hasWeapon())
            {
                isEquipBtn = true;
                rightBtnBg.spriteName = "equip_btn";
                leftBg.spriteName = "titleBgUnlock";
                lockItem.SetActive(false);
                nameLabel.transform.localPosition = new Vector3(12, -35, -3);
                glossObject.SetActive(false);
            }
            else if(!weapon.isLocked)
            {
                isEquipBtn = false;
                rightBtnBg.spriteName = "buy_btn";
                leftBg.spriteName = "titleBgUnlock";
                lockLabel.text = weapon.unlockLevel.ToString();
                lockItem.SetActive(false);
                nameLabel.transform.localPosition = new Vector3(12, -35, -3);
                glossObject.SetActive(true);
            }
            else
            {
                isEquipBtn = false;
                rightBtnBg.spriteName = "unlock_btn";
                leftBg.spriteName = "titleBgLock";
                lockItem.SetActive(true);
                lockLabel.text = weapon.unlockLevel.ToString();
                // Locked rows move the name from x 12 to x 47. Both other states set it back to
                // 12, so a cell that changes state gets its position back.
                nameLabel.transform.localPosition = new Vector3(47, -35, -3);
                glossObject.SetActive(true);
            }

            // For the main slot, compare appears only when a different weapon is already equipped
            // there.
            if (manager.lastForceSlotName == "mainWeaponSlot")
            {
                if (GameSetting.GetInstance().mainWeapon == null || GameSetting.GetInstance().mainWeapon == weapon)
                    compareBtn.SetActive(false);
                else
                    compareBtn.SetActive(true);
            }
            // For the second slot, compare appears only when another weapon sits there.
            if (manager.lastForceSlotName == "secondWeaponSlot")
            {
                if (GameSetting.GetInstance().secondWeapon == null || GameSetting.GetInstance().secondWeapon == weapon)
                {
                    compareBtn.SetActive(false);
                    rightBtn.SetActive(false);
                }
                else
                    compareBtn.SetActive(true);
            }

            // This last step sets rightBtn every time. It hides the button only when this weapon
            // is the one equipped in the focused slot, and shows it in every other case, including
            // slot names other than the two checked above.
            if (manager.lastForceSlotName == "mainWeaponSlot" && GameSetting.GetInstance().mainWeapon == weapon)
            {
                rightBtn.SetActive(false);
            }
            else if (manager.lastForceSlotName == "secondWeaponSlot" && GameSetting.GetInstance().secondWeapon == weapon)
            {
                rightBtn.SetActive(false);
            }
            else
            {
                rightBtn.SetActive(true);
            }
        }
    }

    public void OnShowCompare()
    {
        manager.ShowCompare(weapon);
    }
}
