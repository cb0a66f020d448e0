/*
 * Shows a head-shot pop-up. ShowHeadShot turns on the headshot and word objects, removes their
 * leftover tweens, fades both in over 0.3 s and scales them up to full size, and spawns a
 * flying-gold effect when goldNum is positive. When the word's scale tween ends, iTween calls
 * OnComplete, which starts resetDelay. resetDelay holds the pop-up for one second, fades it out
 * over one second, then reset hides both objects and shrinks them back to 0.2. The debug and
 * resetDebug flags each run ShowHeadShot(20) or reset once from Update.
 */
using UnityEngine;
using System.Collections;

public class HeadShotUIController : MonoBehaviour {
	public GameObject headshot;
	public GameObject word;
	public GameObject gold;
	public bool debug;
	public bool resetDebug;
	public float fireRate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(debug)
		{
			ShowHeadShot(20);
			debug=false;
		}
		if(resetDebug)
		{
			reset();
			resetDebug=false;
		}
	}
	public void ShowHeadShot(int goldNum)
	{
		Debug.Log("ShowHeadShot");
		// A pending hide of the earlier pop-up must not hide this one.
		StopAllCoroutines();
		headshot.SetActive(true);
		word.SetActive(true);
		// Tweens left from an earlier pop-up are destroyed first, so they cannot keep driving
		// scale or alpha against the new ones.
		try{
			DestroyImmediate(headshot.GetComponent<iTween>());
			DestroyImmediate(word.GetComponent<iTween>());
			DestroyImmediate(headshot.GetComponent<TweenAlpha>());
			DestroyImmediate(word.GetComponent<TweenAlpha>());
		}catch(System.Exception e)
		{
			Debug.LogError(e);
		}
		TweenAlpha.Begin(headshot,0.3f,1.0f);
		TweenAlpha.Begin(word,0.3f,1.0f);
		iTween.ScaleTo(headshot,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.easeOutBack));
		// Only the word's tween carries the callback. It starts 0.05 s late and runs for 0.2 s, so
		// OnComplete fires about 0.25 s in, after both scale tweens have ended.
		iTween.ScaleTo(word,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.easeOutBack,"delay",0.05f,"oncomplete","OnComplete","oncompletetarget",gameObject));
		if(goldNum>0)
		{
			GameObject obj=Instantiate(gold) as GameObject;
			obj.gameObject.SetActive(true);
			obj.transform.parent=transform;
			// The gold effect is placed at a fixed local offset from this object.
			obj.transform.localPosition=new Vector3(107,-24,0);
			obj.transform.localScale=new Vector3(1,1,1);
			obj.GetComponent<FlyingGoldController>().startAnim(goldNum,0.7f);
		}
	}
	public void reset()
	{
		headshot.SetActive(false);
		word.SetActive(false);
		// 0.2 is the small size that the next ScaleTo grows from.
		headshot.transform.localScale=new Vector3(0.2f,0.2f,0.2f);
		word.transform.localScale=new Vector3(0.2f,0.2f,0.2f);
	}
	public void OnComplete()
	{
		DestroyImmediate(headshot.GetComponent<TweenAlpha>());
		DestroyImmediate(word.GetComponent<TweenAlpha>());
		// Stopping the coroutines first means only one hold and fade runs at a time.
		StopAllCoroutines();
		StartCoroutine("resetDelay",1.0f);
	}
	private IEnumerator resetDelay()
	{
		// From ShowHeadShot to reset, the pop-up stays on screen for about 0.25 + 1 + 1 s.
		yield return new WaitForSeconds(1.0f);
		TweenAlpha.Begin(headshot,1.0f,0);
		TweenAlpha.Begin(word,1.0f,0);
		yield return new WaitForSeconds(1.0f);
		reset();
	}
}
