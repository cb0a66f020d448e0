/*
 * Shows notification lines one after another. For each string it clones originalObject under this
 * object, lets its MissionNotificationWord show the text, and waits the time that call returns
 * before starting the next line.
 */
using UnityEngine;
using System.Collections;

public class MissionNotificationController : MonoBehaviour {
	public GameObject originalObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowNotification(string[] ws)
	{
		StartCoroutine(ShowNotificationDelay(ws));
	}
	private IEnumerator ShowNotificationDelay(string[] ws)
	{
		for(int i=0;i<ws.Length;i++)
		{
			string word=ws[i];
			GameObject obj=Instantiate(originalObject) as GameObject;
			obj.SetActive(true);
			obj.transform.parent=transform;
			obj.transform.localPosition=new Vector3(0,0,0);
			obj.transform.localScale=originalObject.transform.localScale;
			Debug.Log("ws:"+word);
			float time=obj.GetComponent<MissionNotificationWord>().ShowNotification(word);
			// Waiting the returned time keeps lines from overlapping. An empty array shows
			// nothing.
			yield return new WaitForSeconds(time);
		}
	}
}
