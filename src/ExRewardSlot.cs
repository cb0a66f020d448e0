/*
 * Displays one reward slot: setResource shows a sprite and cash count under c1, hides c2 and stops
 * clicks; setBox swaps to c2; clicks pass this slot's index to the controller.
 */
using UnityEngine;

public class ExRewardSlot : MonoBehaviour
{
    public int index;

    public UISprite sprite;
    public UILabel label;
    public UISprite bg;

    public GameObject c1;
    public GameObject c2;
    public ExMissionRewardViewController exMissionRewardViewController;
    /// <summary>
    /// Set false by setResource, so a slot that already shows a resource ignores clicks.
    /// </summary>
    private bool canClick = true;

    void Start()
    {
        canClick = true;
    }

    void Update()
    {
    }

    public void setSelected()
    {
        bg.color = Color.green;
    }

    public void setResource(string spriteName, Resource r)
    {
        canClick = false;
        sprite.spriteName = spriteName;
        // For example, a cash of 50 displays as "x50".
        label.text = "x" + r.cash.ToString();
        c1.SetActive(true);
        c2.SetActive(false);
    }

    public void setBox()
    {
        c1.SetActive(false);
        c2.SetActive(true);
    }

    public void OnItemClick()
    {
        Debug.Log("OnClick");
        if (canClick)
        {
            exMissionRewardViewController.OnItemClick(index);
        }
    }

}
