/*
 * Shows which way damage came from. GotHurt sets a target z rotation and starts alpha rising at
 * upAlphaSpeed. Each frame Update adds alphaSpeed; after alpha passes maxAlpha it switches to
 * downAlphaSpeed, and once alpha drops below zero it is clamped to zero and stops. Rotation slerps
 * toward the target the whole time. Every write to the alpha property is copied to the sprite.
 */
using UnityEngine;

public class HurtDirectorController : MonoBehaviour {
	public float maxAlpha;

	public Quaternion targetAngel;
	public float angelSpeed;
	public UISprite sprite;
	private float _alpha;
	public float upAlphaSpeed;
	public float downAlphaSpeed;
	public float alphaSpeed;
	
	public bool debug;
	public float debugAngel;
	private float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha=value;
			sprite.alpha=_alpha;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(alphaSpeed!=0)
		{
			alpha+=alphaSpeed*Time.deltaTime;
			if(alpha>this.maxAlpha)
			{
				// downAlphaSpeed is added as it is, so it has to be negative for the fade to reach
				// zero.
				alphaSpeed=downAlphaSpeed;
			}
			if(alpha<0)
			{
				alphaSpeed=0;
				alpha=0;
			}
		}
		if(Quaternion.Angle(transform.localRotation,targetAngel)>=0.001f)
		{
			transform.localRotation=Quaternion.Slerp(transform.localRotation,targetAngel,Time.smoothDeltaTime*angelSpeed);
		}
		if(debug)
		{
			GotHurt(debugAngel);
			debug=false;
		}
	}
	public void GotHurt(float angle)
	{
		
		Debug.Log("GotHurt:"+angle);
		targetAngel=Quaternion.Euler(0,0,angle);
		// While the indicator is invisible it snaps straight to the new angle instead of swinging
		// there from the old one.
		if(alpha<=0)
		{
			transform.localRotation=targetAngel;
		}
		alphaSpeed=upAlphaSpeed;
	
	}
}
