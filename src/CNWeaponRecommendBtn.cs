/*
 * Shows a countdown to the end of a 1800-second window that begins at the saved recommendation
 * start time. The object is hidden before that time, after the window ends, when the start time is
 * not positive, or once the P90 weapon is owned. Start hides it, and Update recomputes the label
 * every frame while the object is active.
 */
using System;
using UnityEngine;

public class CNWeaponRecommendBtn : MonoBehaviour
{
    public UILabel content;

    public GameEntry gameEntry;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameSetting.GetInstance().IMSI != "MM" && GameSetting.GetInstance().IMSI != "UNICOM"
            && GameSetting.GetInstance().IMSI != "EGAME" && GameSetting.GetInstance().IMSI != "CM")
        {
            gameObject.SetActive(false);
        }

        // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds, and the
        // saved start value is scaled the same way.
        long currenttime = System.DateTime.Now.ToLocalTime().Ticks / 10000000;
        long starttime = long.Parse(GameSetting.GetInstance().playerConfiguration.cnWeaponRecommendStartTime) / 10000000;

        long passed = currenttime - starttime;
        if (passed < 0 || starttime <= 0 || GameSetting.GetInstance().weaponWithName("P90").hasWeapon())
        {
            gameObject.SetActive(false);
            return;
        }

        // For example, passed 1000 gives delta 800, which displays as 0:13:20.
        long delta = 1800 - passed;

        if (delta < 0)
        {
            Debug.Log("delta<0:" + delta + " passed:" + passed);
            gameObject.SetActive(false);
            return;
        }

        int hours = 0;
        int min = 0;
        int sec = 0;

        if (delta > 0)
        {
            hours = (int)(delta / 60 / 60);
            min = (int)(delta / 60 % 60);
            sec = (int)(delta % 60);
        }


        string hoursstr = hours.ToString();
        string minstr = min.ToString();
        string secstr = sec.ToString();

        // Minutes and seconds are padded to two digits, but hours are not.
        if (minstr.Length == 1)
        {
            minstr = "0" + minstr;
        }
        if (secstr.Length == 1)
        {
            secstr = "0" + secstr;
        }

        content.text = hoursstr + ":" + minstr + ":" + secstr;
    }
}
