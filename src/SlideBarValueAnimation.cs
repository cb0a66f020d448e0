using UnityEngine;

//根据起始和结束值，逐步替换slideBar的值，创建slidebar过渡动画
public class SlideBarValueAnimation : MonoBehaviour {
	
	//当前是否正在播放动画
	public bool startAnimation = false;
	//动画时长
	public float duration = 0.5f;
	//起始值
	public float startValue = 0;
	//结束值
	public float endValue = 0;
	//动画的起始时间，自计算
	private float startAnimationTime = 0;
	
	private UISlider slider;
	
	// Use this for initialization
	void Start () {
		slider = GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		// The start time is captured on the first frame after startAnimation is set; both are
		// cleared when the run ends, so a second run starts afresh.
		if(startAnimation && startAnimationTime<=0){
			startAnimationTime = Time.time;
		}
		// Keeps updating for 0.1 s past the duration so the final clamped value is reached.
		if(startAnimation&& startAnimationTime+duration+0.1f>Time.time && duration>0){
			float f = Mathf.Lerp(startValue,endValue,(Time.time-startAnimationTime)/duration);
			if(f!=1){
				slider.sliderValue = f-(int)f;
			}else{
				slider.sliderValue = 0;
			}
		}else if(startAnimation){
			startAnimation = false;
			startAnimationTime = 0;
		}
	}
}
