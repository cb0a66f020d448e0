/*
 * Drives a hurt overlay made of several sprites that share one alpha. startHurt makes it rise at
 * speed 5 to a peak that grows as hp falls, and Update then fades it at decreaseSpeed. If the fade
 * reaches zero while hp is between 1 and 30, a new rise to 0.8 at speed 3 starts, so low health
 * keeps the overlay pulsing. Start reads the player state from a SnipUIManager on the same object,
 * or else from an EndlessSniperUIManager.
 */
using UnityEngine;

public class HurtFadeController : MonoBehaviour {
	
	public UISprite[] hurtFadeSprites;
	
	public bool isHurting;
	public bool isIncreasing;
	public float increaseSpeed = 5f;
	public float decreaseSpeed = 3f;
	public float maxAlpha = 1.5f;
	public IPlayerState iPlayerState;
	
	void Start()
	{
		if(GetComponent<SnipUIManager>()!=null)
		{
			iPlayerState=GetComponent<SnipUIManager>().playerPropsManager;
		}else
		{
			iPlayerState=GetComponent<EndlessSniperUIManager>().endlessSniperController;
		}
		isIncreasing = false;
		alpha=0f;
	}
	
	void Update() {
		if(alpha>0 && !isIncreasing)
		{
			alpha-=Time.deltaTime*decreaseSpeed;
			if(alpha<0 && iPlayerState.getHp()>30)
			{
				alpha=0;
			}else if(alpha<0 && iPlayerState.getHp()<=30 && iPlayerState.getHp()>0)
			{
				alpha=0;
				increaseSpeed=3f;
				isIncreasing=true;
				maxAlpha=0.8f;
			}
		}
		if( isIncreasing ) {
			alpha += Time.deltaTime * increaseSpeed;
			if( alpha > maxAlpha ) {
				isIncreasing = false;
				alpha = maxAlpha;
			}
		}
	}
	
	public void startHurt(int hp)
	{
		isIncreasing = true;
		increaseSpeed = 5f;
		// Example: hp 100 gives a peak of 1.0, hp 40 gives 0.6 * 1.5 + 1 = 1.9, and hp 0 gives
		// 2.5.
		maxAlpha=((100 - hp) / 100.0f ) * 1.5f + 1f;
	}
	private float alpha {
		get {
			if( hurtFadeSprites != null && hurtFadeSprites.Length > 0 ) {
				// Only the first sprite is read back; the setter keeps every sprite at the same
				// value.
				return hurtFadeSprites[0].alpha;
			}
			return 0f;
		}
		set {
			if( hurtFadeSprites != null && hurtFadeSprites.Length > 0 ) {
				foreach( UISprite sprite in hurtFadeSprites ) {
					sprite.alpha = value;
					// A sprite at zero or below is disabled instead of being drawn fully
					// transparent.
					if(value<=0)
						sprite.enabled=false;
					else{
						sprite.enabled=true;
					}
				}
			}
		}
	}
}
