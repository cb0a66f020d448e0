/*
 * Shows a kill-streak pop-up. ShowKillStreak writes the count into the label under num's first
 * child, clears the old tweens, fades num and word in over 0.3 s and scales them up linearly to
 * full size. Every tenth streak also spawns a flying-gold effect. When the word's tween ends,
 * OnComplete starts resetDelay, which holds for one second, fades out over one second and then
 * calls reset to hide both objects and shrink them to 0.2. The debug and resetDebug flags replay
 * ShowKillStreak(streakNum) or reset once from Update.
 */
using UnityEngine;
using System.Collections;

public class KillStreakUIController : MonoBehaviour {
	public GameObject num;
	public GameObject word;
	public GameObject gold;
	public bool debug;
	public bool resetDebug;
	public int streakNum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(debug)
		{
			ShowKillStreak(streakNum);
			debug=false;
		}
		if(resetDebug)
		{
			reset();
			resetDebug=false;
		}
	}
	public void ShowKillStreak(int streakNum)
	{
		// A count of zero or less shows nothing and leaves the stored streakNum unchanged.
		if(streakNum<=0)return;
		this.streakNum=streakNum;
		// A pending hide of the earlier streak must not hide this one.
		StopAllCoroutines();
		num.SetActive(true);
		word.SetActive(true);
		num.transform.GetChild(0).GetComponent<UILabel>().text=streakNum+"";
		// Leftover tweens are destroyed so they don't fight the new fade and scale.
		try{
			DestroyImmediate(num.GetComponent<iTween>());
			DestroyImmediate(word.GetComponent<iTween>());
			DestroyImmediate(num.GetComponent<TweenAlpha>());
			DestroyImmediate(word.GetComponent<TweenAlpha>());
		}catch(System.Exception e)
		{
			Debug.LogError(e);
		}
		TweenAlpha.Begin(num,0.3f,1.0f);
		TweenAlpha.Begin(word,0.3f,1.0f);
		iTween.ScaleTo(num,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.linear));
		// The word tween waits 0.02 s and then runs for 0.2 s, so OnComplete fires about 0.22 s
		// after the call.
		iTween.ScaleTo(word,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.linear,"delay",0.02f,"oncomplete","OnComplete","oncompletetarget",gameObject));
		// Example: streaks 10 and 20 spawn gold, with the streak count as the amount; streak 15
		// does not.
		if(streakNum>0 && streakNum%10==0)
		{
			GameObject obj=Instantiate(gold) as GameObject;
			obj.gameObject.SetActive(true);
			obj.transform.parent=transform;
			obj.transform.localPosition=new Vector3(107,-24,0);
			obj.transform.localScale=new Vector3(1,1,1);
			obj.GetComponent<FlyingGoldController>().startAnim(streakNum,1.5f);
		}

	}
	public void reset()
	{
		num.SetActive(false);
		word.SetActive(false);
		// 0.2 is the size that the next ScaleTo grows from.
		num.transform.localScale=new Vector3(0.2f,0.2f,0.2f);
		word.transform.localScale=new Vector3(0.2f,0.2f,0.2f);
	}
	public void OnComplete()
	{
		DestroyImmediate(num.GetComponent<TweenAlpha>());
		DestroyImmediate(word.GetComponent<TweenAlpha>());
		// Only one hold and fade runs at a time, so the newest count stays up for its full hold.
		StopAllCoroutines();
		StartCoroutine("resetDelay",1.0f);
	}
	private IEnumerator resetDelay()
	{
		yield return new WaitForSeconds(1.0f);
		TweenAlpha.Begin(num,1.0f,0);
		TweenAlpha.Begin(word,1.0f,0);
		yield return new WaitForSeconds(1.0f);
		reset();
	}
}
