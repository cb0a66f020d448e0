/*
 * Shows a floating +N or −N amount. It rises 60 local units over the given time, fades its sprite
 * and label during the last third, and destroys itself 0.1 s after the move ends. Ticking debug in
 * the inspector plays a test +20 animation once and then clears the flag.
 */
using UnityEngine;
using System.Collections;

public class FlyingGoldController : MonoBehaviour {

    public UILabel label;

    public UISprite sprite;

    public bool debug;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (debug)
        {
            startAnim(20,1.0f);
            debug = false;
        }
	}

    public void startAnim(int gold,float time)
    {
        label.text = "+" + gold;
        iTween.MoveTo(gameObject, iTween.Hash("position", gameObject.transform.localPosition + new Vector3(0, 60, 0), "time", time, "islocal",true));

        // For a time of 1.5 s, the fade starts after 1.0 s and lasts 0.5 s, so it ends together
        // with the move.
        StartCoroutine(dismissDelay(time/3.0f*2,time/3.0f));
        Destroy(gameObject, time + 0.1f);
    }

    public void startNegativeAnim(int gold, float time)
    {
        label.text = "-" + gold;
        iTween.MoveTo(gameObject, iTween.Hash("position", gameObject.transform.localPosition + new Vector3(0, 60, 0), "time", time, "islocal", true));

        StartCoroutine(dismissDelay(time / 3.0f * 2, time / 3.0f));
        Destroy(gameObject, time + 0.1f);
    }

    IEnumerator dismissDelay(float time,float duration)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(sprite.gameObject, duration, 0);
        TweenAlpha.Begin(label.gameObject, duration, 0);
    }
}
