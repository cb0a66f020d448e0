/*
 * Shows a number using one, two or three NumSign digits, activating only the set that matches the
 * number's digit count. Ticking ifa in the Inspector applies debugNum once.
 */
using UnityEngine;

public class NumGroupSign : MonoBehaviour {
	public NumSign num11;
	public NumSign num21;
	public NumSign num22;
	public NumSign num31;
	public NumSign num32;
	public NumSign num33;
	
	public int debugNum;
	
	public bool ifa;
	
	// Use this for initialization
	void Start () {
		setNum(100);
	}
	
	// Update is called once per frame
	void Update () {
		if(ifa) {
			setNum(debugNum);
			ifa = false;
		}
	}
	
	public void setNum(int num) {
		// Example: 472 gives 4, 7 and 2 on num31, num32 and num33; 58 gives 5 and 8 on num21 and
		// num22.
		if(num >= 100) {
			num11.gameObject.SetActive(false);
			num21.gameObject.SetActive(false);
			num22.gameObject.SetActive(false);
			num31.gameObject.SetActive(true);
			num32.gameObject.SetActive(true);
			num33.gameObject.SetActive(true);
			
			num31.setNum(num / 100);
			num32.setNum((num / 10) % 10);
			num33.setNum(num % 10);
		} else if(num >= 10) {
			num11.gameObject.SetActive(false);
			num21.gameObject.SetActive(true);
			num22.gameObject.SetActive(true);
			num31.gameObject.SetActive(false);
			num32.gameObject.SetActive(false);
			num33.gameObject.SetActive(false);
			
			num21.setNum(num / 10);
			num22.setNum(num % 10);
		} else {
			num11.gameObject.SetActive(true);
			num21.gameObject.SetActive(false);
			num22.gameObject.SetActive(false);
			num31.gameObject.SetActive(false);
			num32.gameObject.SetActive(false);
			num33.gameObject.SetActive(false);
			
			num11.setNum(num);
		}
	}
}
