using UnityEngine;

/// <summary>
/// In-battle item button whose label shows the owned count followed by "*".
/// </summary>
public class SnipUIItemCell : MonoBehaviour {
	
	public WeaponConfiguration.ShopItem item;
	
	public UILabel numLabel;
	
	public UISprite itemSprite;
	
	public SnipUIManager manager;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData(){
		// Count is read at refresh time; call updateData after items are used or bought.
		numLabel.text = GameSetting.GetInstance().getPackItemNum(item.id)+"*";
		itemSprite.spriteName = item.altasName;
	}
	
	public void OnItemClick(){
		manager.OnUserItem(item);
	}
}
