/*
 * Pulses the widget towards red while snipUIManager.showLuckAmmo is set: rate falls at 2 per
 * second from 1 to below 0.1, climbs back to 1, then waits for the next pulse, and alpha is kept.
 */
using UnityEngine;

public class SnipUIAmmoShake : MonoBehaviour {
	
	public UIWidget widget;
	public SnipUIManager snipUIManager;
	
	private float speed;
	private float rate;
	
	// Use this for initialization
	void Start () {
		speed = 0;
		rate = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(rate>=1 && snipUIManager.showLuckAmmo && speed==0){
			speed =-2;
		}else if(rate<0.1f){
			speed = 2;
		}else if(rate>=1){
			rate = 1;
			speed = 0;
		}
		rate += speed*Time.deltaTime;
		widget.color = new Color(1,rate,rate,widget.color.a);
	}
}
