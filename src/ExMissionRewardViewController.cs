/*
 * Runs the ExMission reward pick screen, whose behaviour depends on the saved counter
 * timeOfExMissionReward. While the counter is below 1, clicking a slot fills every slot with a
 * random cash amount from 200 to 899 and sums them, and OnGetAll grants that sum for free. From
 * then on, the clicked slot gets a random amount that is credited at once, the other slots show
 * fixed large amounts, and OnGetAll starts a purchase instead. Claiming for free, abandoning and a
 * successful payment each increment the counter, save and destroy the screen.
 */
using UnityEngine;

public class ExMissionRewardViewController : MonoBehaviour {

    public ExRewardSlot[] slots;

    public UILabel label;

    public GameObject btn;

    public GameObject bigbtn;

    public UILabel btnLabel;

    public UILabel btnLabel2;

    public UILabel btnLabel3;

    private Resource sum;

    public UILabel timeLabel;

    public GameObject abondObject;

	// Use this for initialization
	void Start () {

        // The remaining-count text appears only while the counter is 1 to 5 and shows 6 minus the
        // counter, so a counter of 2 shows 4. isPurchseShowGet chooses between the pp1 and pp2
        // words.
        if (GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward >= 1 && GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward < 6)
        {
            if (GameSetting.GetInstance().isPurchseShowGet)
            {
                timeLabel.text = GameSetting.GetInstance().wordManager.GetWord("mw1") + (6 - GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward).ToString() + GameSetting.GetInstance().wordManager.GetWord("mw2") + GameSetting.GetInstance().wordManager.GetWord("pp1") + GameSetting.GetInstance().wordManager.GetWord("mw3");
            }
            else
            {
                timeLabel.text = GameSetting.GetInstance().wordManager.GetWord("mw1") + (6 - GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward).ToString() + GameSetting.GetInstance().wordManager.GetWord("mw2") + GameSetting.GetInstance().wordManager.GetWord("pp2") + GameSetting.GetInstance().wordManager.GetWord("mw3");
            }
        }
        else
        {
            timeLabel.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnItemClick(int index)
    {
        Debug.Log("OnItemClick:" + index + "|" + GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward);
        // index must be a valid position in slots.
        slots[index].setSelected();
        if (GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward >= 1)
        {
            int n = 0;
            for (int i = 0; i < slots.Length; i++)
            {
                if (i == index)
                {
                    // Only the clicked slot's amount is added to the player right away; the other
                    // slots' amounts are just displayed.
                    Resource resource = new Resource(0, UnityEngine.Random.Range(200, 900));
                    slots[i].setResource("cash1", resource);
                    GameSetting.GetInstance().addResource(resource);
                }
                else
                {
                    // n counts the other slots in order, so with five slots they show 40000,
                    // 60000, 100000 and 200000. Any slot past the fourth gets no resource set.
                    switch (n)
                    {
                        case 0:
                            slots[i].setResource("cash2", new Resource(0, 40000));
                            break;
                        case 1:
                            slots[i].setResource("cash2", new Resource(0, 60000));
                            break;
                        case 2:
                            slots[i].setResource("cash3", new Resource(0, 100000));
                            break;
                        case 3:
                            slots[i].setResource("cash4", new Resource(0, 200000));
                            break;
                    }
                    n++;
                }
            }

            label.gameObject.SetActive(true);
            if (GameSetting.GetInstance().showExMissionBigBuyBtn)
            {
                bigbtn.SetActive(true);
            }
            else
            {
                btn.SetActive(true);
            }
            btnLabel.gameObject.SetActive(true);
            btnLabel2.gameObject.SetActive(false);

            abondObject.SetActive(true);
        }
        else
        {
            // sum is reset on every click, so a second click rerolls every slot and OnGetAll
            // grants only the latest total.
            sum = new Resource(0, 0);
            for (int i = 0; i < slots.Length; i++)
            {
                Resource resource = new Resource(0, UnityEngine.Random.Range(200,900));
                slots[i].setResource("cash2", resource);
                sum += resource;
            }
            btn.SetActive(true);
            btnLabel.gameObject.SetActive(false);
            btnLabel2.gameObject.SetActive(true);
        }
    }

    public void OnGetAll()
    {
        if (GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward >= 1)
        {
            // The counter is not incremented here but in OnPaySuccess, so a purchase that never
            // succeeds leaves the screen open.
            ThirdPartUtil.PurchasePay("ft_zas_mr");
        }
        else
        {
            GameSetting.GetInstance().addResource(sum);
            GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward++;
            GameSetting.GetInstance().save();
            Destroy(gameObject);
        }
    }

    public void OnAbandon()
    {
        GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward++;
        GameSetting.GetInstance().save();
        Destroy(gameObject);
    }

    public void OnPaySuccess()
    {
        GameSetting.GetInstance().playerConfiguration.timeOfExMissionReward++;
        GameSetting.GetInstance().save();
        Destroy(gameObject);
    }
}
