/*
 * Checks the package name on wake and quits the app when the name is non-empty but lacks the
 * expected prefix; any exception there is only logged. Start then keeps this object across the
 * scene change and loads GamePanel in the background with activation held back. It switches the
 * scene in once at least one real-time second has passed and loading has reached 0.9, then
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstLoadSceneCtr : MonoBehaviour
{
	private const string admobId = "YOUR_ADMOB_ID";
	AsyncOperation async;
	
	private FTPartyTransport mFTPartyTransport;
	
	void Awake() {
		
		try{
			string str = PlatformUtil.packageName;
		}catch(Exception e){
			Debug.Log(e);
		}
		
		try{
			string packageName = PlatformUtil.packageName;	
			if( !packageName.StartsWith("com.lantevan.sniperzombie") && packageName != string.Empty ){
				Application.Quit();
			}
		}catch(Exception e){
			Debug.Log(e);
		}
	}
	
		// Use this for initialization
	IEnumerator Start ()
	{	
		
		DontDestroyOnLoad(this.gameObject);
		
		float startTime = Time.realtimeSinceStartup;

		
		
		async = Application.LoadLevelAsync("GamePanel");
		async.allowSceneActivation = false;
        Debug.Log("game load finish...");
        while (Time.realtimeSinceStartup - startTime < 1f) {
            yield return 0;
        }
        
        bool hasShowedNotify = false;
		// Unity stops progress at 0.9 while allowSceneActivation is false, so waiting for 1.0 here
		// would never end.
		while(async.progress < 0.9f){
			yield return 0;
		}
		
    	async.allowSceneActivation = true;
        Debug.Log("network load finish...");
        Destroy(this.gameObject);
    }
	
	IEnumerator TimeOut(){
        yield return new WaitForSeconds(2);
        if(Application.loadedLevelName  == "FirstLoad"){
        	Application.LoadLevel("GamePanel");
        }
	}
	
	void OnApplicationQuit() {
	}
}
