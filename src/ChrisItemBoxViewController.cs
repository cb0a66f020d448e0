/*
 * A popup showing one shop item. showItem clones the hidden itemObject template, using the item's
 * altasName as the sprite and the given count.
 */
using UnityEngine;

public class ChrisItemBoxViewController : MonoBehaviour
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

    public void showItem(WeaponConfiguration.ShopItem item,int num) {
        
            newItem(item.altasName, num);
    }

	private void newItem(string name, int num)
	{
		GameObject item = Instantiate(itemObject) as GameObject;
		item.transform.parent = itemObject.transform.parent;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = itemObject.transform.localPosition;
		item.SetActive(true);
        // The count label is shown only for counts above 1, so a single item shows no "*1".
        item.GetComponent<ChrisGiftResourceItem>().num.gameObject.SetActive(num>1?true:false);
        item.GetComponent<ChrisGiftResourceItem>().setResource(name, num);
	}


    /// <summary>
    /// Nothing is granted here; closing only destroys the popup.
    /// </summary>
    public void OnClose()
    {
        Destroy(gameObject);
    }
}
