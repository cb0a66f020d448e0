/*
 * Fills a level-up reward window from award. updateData clones originalItem under itemParent once
 * for an item reward (only when an item is set and itemNum is above zero), once for cash and once
 * for gold. Each row is labelled "x" plus its amount. OnClose, also reached by Escape after the
 * tutorials, tells scoreControllerGameObject and then destroys the window.
 */
using UnityEngine;

public class LevelupController : MonoBehaviour {
	public GameObject originalItem;
	public Transform itemParent;
	public LevelupAwardConfiguration.LevelupAward award;
	public GameObject scoreControllerGameObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)&& GameSetting.GetInstance().isTutorialsOver)
		{
			OnClose();
		}
	}
	
	/// <summary>
	/// award has to be filled before this call. Existing rows are not removed, so calling it twice
	/// adds duplicates.
	/// </summary>
	public void updateData()
	{
		if(award.item!=null && award.itemNum>0)
		{
			GameObject obj=Instantiate(originalItem) as GameObject;
			obj.transform.parent=itemParent;
			obj.transform.localScale=new Vector3(1,1,1);
			// Every row starts at itemParent's local origin.
			obj.transform.localPosition=new Vector3(0,0,0);
			obj.GetComponent<LevelupItemController>().itemSprite.spriteName=award.item.altasName;
			obj.GetComponent<LevelupItemController>().numLabel.text="x"+award.itemNum;
		}
		if(award.cash>0)
		{
			GameObject obj=Instantiate(originalItem) as GameObject;
			obj.transform.parent=itemParent;
			obj.transform.localScale=new Vector3(1,1,1);
			obj.transform.localPosition=new Vector3(0,0,0);
			obj.GetComponent<LevelupItemController>().itemSprite.spriteName="cash";
			obj.GetComponent<LevelupItemController>().numLabel.text="x"+award.cash;
			// Cash and gold icons turn off ScaleToFitBound and are sized pixel-perfect; the item
			// icon keeps its bound scaling.
			obj.GetComponent<LevelupItemController>().itemSprite.gameObject.GetComponent<ScaleToFitBound>().enabled=false;
			obj.GetComponent<LevelupItemController>().itemSprite.MakePixelPerfect();
			
		}
		if(award.gold>0)
		{
			GameObject obj=Instantiate(originalItem) as GameObject;
			obj.transform.parent=itemParent;
			obj.transform.localScale=new Vector3(1,1,1);
			obj.transform.localPosition=new Vector3(0,0,0);
			obj.GetComponent<LevelupItemController>().itemSprite.spriteName="gold";
			obj.GetComponent<LevelupItemController>().numLabel.text="x"+award.gold;
			obj.GetComponent<LevelupItemController>().itemSprite.gameObject.GetComponent<ScaleToFitBound>().enabled=false;
			obj.GetComponent<LevelupItemController>().itemSprite.MakePixelPerfect();
		}
	}
	public void OnClose()
	{
		// The score controller is told first; Destroy then removes the window at the end of the
		// frame.
		scoreControllerGameObject.SendMessage("OnLevelupClosed");
		Destroy(gameObject);
	}
}
