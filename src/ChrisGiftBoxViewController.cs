/*
 * A gift popup. showGift keeps the given ChrisResource and clones the hidden itemObject template
 * once for each positive count, in the order hat, gingerbread, snow, tree. OnClose adds the gift
 * to the player's chrisResource, saves, starts the shop's box animation and closes.
 */
using UnityEngine;

public class ChrisGiftBoxViewController : MonoBehaviour
{
    public GameObject itemObject;
    public Transform parent;
    public ChrisShopViewController chrisShopViewController;
	private ChrisResource cr;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showGift(ChrisResource r) {
		cr = r;
        if (r.hat > 0)
        {
            newItem("hat", r.hat);
        }

        if (r.gingerbread > 0)
        {
            newItem("gingerbread", r.gingerbread);
        }

        if (r.snow > 0)
        {
            newItem("snow", r.snow);
        }

        if (r.tree > 0)
        {
            newItem("tree", r.tree);
        }
    }

	private void newItem(string name, int num)
	{
		GameObject item = Instantiate(itemObject) as GameObject;
		// Each clone goes under the template's parent at the template's local position.
		item.transform.parent = itemObject.transform.parent;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = itemObject.transform.localPosition;
		item.SetActive(true);
		item.GetComponent<ChrisGiftResourceItem>().setResource(name, num);
	}


    /// <summary>
    /// cr is set only by showGift, so showGift must run before OnClose.
    /// </summary>
    public void OnClose()
    {
		Debug.Log("OnClose:"+cr.tree);
		GameSetting.GetInstance().playerConfiguration.chrisResource+= cr;
        GameSetting.GetInstance().save();
        chrisShopViewController.showBoxResourceAnim();
        
        Destroy(gameObject);
    }
}
