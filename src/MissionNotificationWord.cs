/*
 * Shows one notification line. ShowNotification sets the label text, shifts the line left by half
 * its scaled width, starts the typewriter and returns how long the line lasts. moveUp then, 0.2 s
 * before that time runs out, floats the line up 20 units and fades it over 0.5 s through
 * updateColor. The line is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class MissionNotificationWord : MonoBehaviour {
	private TypewriterEffect typewriteEffect;
	private string word;
	private UILabel label;
	private LabelColorChanger labelColorChanger;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public float ShowNotification(string word)
	{
		label=GetComponent<UILabel>();
		typewriteEffect=GetComponent<TypewriterEffect>();
		labelColorChanger=GetComponent<LabelColorChanger>();
		this.word=word;
		label.text=word;
		float width=label.relativeSize.x*transform.localScale.x;
		Debug.Log("width:"+width);
		Vector3 pos=transform.localPosition;
		pos.x=-width/2;
		transform.localPosition=pos;
		typewriteEffect.ShowText(word);
		// Example: 20 characters at 10 characters per second give 2 s of typing plus 1 s of hold,
		// so 3 s in all.
		float delta=(float)word.Length/(float)typewriteEffect.charsPerSecond+1;
		StartCoroutine(moveUp(delta));
		return delta;
	}
	private IEnumerator moveUp(float delta)
	{
		Debug.Log("delta:"+delta);
		yield return new WaitForSeconds(delta-0.2f);
		iTween.MoveTo(gameObject,iTween.Hash("position",transform.localPosition+new Vector3(0,20,0),"time",0.5f,"islocal",true));
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",0.5f,"onupdate","updateColor","onupdatetarget",gameObject));
		// The one-second destroy delay outlasts the 0.5 s move and fade.
		Destroy(gameObject,1f);
	}
	public void updateColor(float rate)
	{
		labelColorChanger.color=new Color(1,1,1,rate);
	}
}
