/*
 * Shows one recommended purchase and buys it on confirm. An item is priced and bought as a pack of
 * five; anything else is priced and bought once, as a character. The price shows cash when the
 * item's cash is positive and gold otherwise. After the purchase attempt it reports to
 * updateGameObject by SendMessage: ShowLuckOfMoney on failure, tryEquipAutomatic after a
 * successful character purchase, then updateData. Then it destroys itself.
 */
using UnityEngine;

public class FailRecommendViewController : MonoBehaviour {

    public UILabel title;

    public UILabel description;

    public GameObject num;

    public UILabel nameLabel;

    public UILabel priceLabel;

    public UISprite priceSprite;

    public UISprite itemSprite;

    public WeaponConfiguration.FailRecommendItem fItem;

    public GameObject updateGameObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void updateData()
    {
        if (fItem != null)
        {
            title.text = GameSetting.GetInstance().wordManager.GetWord(fItem.name);
            description.text = GameSetting.GetInstance().wordManager.GetWord(fItem.description);
            // For example, an item costing 100 cash shows 500, because the whole resource is
            // multiplied by num before cash is read.
            int num = 5;
            if (!fItem.isItem)
                num = 1;
            if (fItem.item.resource.cash > 0)
            {
                priceSprite.spriteName = "cash";
                priceLabel.text = (fItem.item.resource * num).cash.ToString();
            }
            else
            {
                priceSprite.spriteName = "gold";
                priceLabel.text = (fItem.item.resource * num).gold.ToString();
            }
            priceSprite.MakePixelPerfect();
            nameLabel.text = fItem.item.name;
            itemSprite.spriteName = fItem.item.altasName;
            itemSprite.MakePixelPerfect();
            if (fItem.isItem)
            {
                this.num.SetActive(true);
            }
            else
            {
                this.num.SetActive(false);
            }
        }
    }

    public void OnConfirm()
    {
        if (fItem.isItem)
        {
            // The item branch checks updateGameObject for null, but the character branch below
            // calls it without a check. updateGameObject must therefore be set for non-item
            // recommendations.
            if (!GameSetting.GetInstance().buyItems(fItem.item,5) && updateGameObject != null)
            {
                updateGameObject.SendMessage("ShowLuckOfMoney", fItem.item.resource * 5);
            }
            if (updateGameObject != null)
            {
                updateGameObject.SendMessage("updateData", SendMessageOptions.DontRequireReceiver);
            }
            Destroy(gameObject);
        }
        else
        {
            if (!GameSetting.GetInstance().buyCharacter(fItem.item))
            {
                updateGameObject.SendMessage("ShowLuckOfMoney", fItem.item.resource);
            }
            else
            {
                updateGameObject.SendMessage("tryEquipAutomatic", fItem.item);
            }
            updateGameObject.SendMessage("updateData", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
