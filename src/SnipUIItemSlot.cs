/*
 * Sniper-mode item slot that shows the pack count and routes clicks through iUIItemSlotCallback:
 * usable slots call OnUserItem, and unusable ones call OnItemLack.
 */
using UnityEngine;

public class SnipUIItemSlot : MonoBehaviour {
	
	public UILabel label;
	public UISprite sprite;

	public WeaponConfiguration.ShopItem item;
	
	public IUIItemSlotCallback iUIItemSlotCallback;
	
	public bool itemEable;//剧情中保护类型的敌人，不允许使用生命恢复包
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData(){
		int num = GameSetting.GetInstance().getPackItemNum(item.id);
		label.text = GameSetting.GetInstance().getPackItemNum(item.id)+"";
		// A slot is usable only with at least one item in the pack, and never when the callback
		// reports a Protect enemy and the item is healthRecover. Unusable slots hide the count and
		// turn grey.
		if(num>0 && !(iUIItemSlotCallback.enemyType==SFSM_Sniper_Zombie.StoryEnemyType.Protect && item==GameSetting.GetInstance().weaponConfiguration.healthRecover)){
			label.gameObject.SetActive(true);
			sprite.color = Color.white;
			itemEable = true;
		}else{
			label.gameObject.SetActive(false);
			sprite.color = new Color(0.5f,0.5f,0.5f,1);
			itemEable = false;
		}
		sprite.spriteName = item.altasName;
	}
	

	public void OnItemClick(){
		if(itemEable){
			iUIItemSlotCallback.OnUserItem(item);
		}else{
			iUIItemSlotCallback.OnItemLack(item);	
		}
	}
}
