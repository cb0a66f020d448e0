/*
 * Shows one shop item as a table cell. updateData copies the item's sprite, name, owned count and
 * localized description into the labels, and hides the equip button when the manager reports this
 * item as the one in its current slot. OnBuy passes the item to the manager, and OnEquip hands it
 * to whatever callback the owner assigned to equipAction. item and manager must be set before
 * these run.
 */
using UnityEngine;
using System;

public class EquipTableItemCell : MonoBehaviour {

    public WeaponConfiguration.ShopItem item;

    public EquipManagerLogic manager;

    public UISprite itemSprite;

    public UILabel nameLabel;

    public UILabel numLabel;

    public UILabel description;

    public GameObject equipBtnObject;

    public Action<WeaponConfiguration.ShopItem> equipAction;

    public UICalcExpression bg;

    public UICalcExpression left;

    public UICalcExpression right;

	// Use this for initialization
	void Start () {
        // All three expressions build their stacks before any of them calculates values, and both
        // steps run only once here at Start.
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

    public void updateData()
    {
        if (item != null)
        {
            itemSprite.spriteName = item.altasName;
            itemSprite.MakePixelPerfect();

            nameLabel.text = item.name;
            numLabel.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString();
            description.text = GameSetting.GetInstance().wordManager.GetWord(item.description);


            // This is a reference comparison, so the button hides only when the manager returns
            // this exact item instance.
            if (manager.currentForceItemSlotShopItem() == item)
            {
                equipBtnObject.SetActive(false);
                // The child sprite is toggled along with the button, with a null check in case the
                // button has no sprite under it.
                if(equipBtnObject.GetComponentInChildren<UISprite>() != null)
                    equipBtnObject.GetComponentInChildren<UISprite>().enabled = false;
            }
            else
            {
                equipBtnObject.SetActive(true);
                if (equipBtnObject.GetComponentInChildren<UISprite>() != null)
                    equipBtnObject.GetComponentInChildren<UISprite>().enabled = true;
            }
        }
    }

    public void OnBuy()
    {
        manager.OnBuyItems(item);
    }

    public void OnEquip()
    {
        // With no callback assigned, clicking equip does nothing.
        if (equipAction != null)
        {
            equipAction.Invoke(item);
        }
    }
}
