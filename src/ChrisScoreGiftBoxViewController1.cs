/*
 * A score-reward popup. It lists the non-zero parts of a ChrisResource as cloned template items,
 * in the order hat, gingerbread, snow, tree, and adds them to the player's chrisResource when it
 * closes.
 */
using UnityEngine;

public class ChrisScoreGiftBoxViewController1 : MonoBehaviour
{
    public GameObject itemObject;
    public Transform parent;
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
		item.transform.parent = itemObject.transform.parent;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = itemObject.transform.localPosition;
		item.SetActive(true);
		item.GetComponent<ChrisGiftResourceItem>().setResource(name, num);
	}


    /// <summary>
    /// The reward is credited and saved only on close, which needs showGift to have run first so
    /// that cr is set. No shop animation is started here.
    /// </summary>
    public void OnClose()
    {
		Debug.Log("OnClose:"+cr.tree);
   		GameSetting.GetInstance().playerConfiguration.chrisResource+= cr;
        GameSetting.GetInstance().save();
        
        Destroy(gameObject);
    }
}
