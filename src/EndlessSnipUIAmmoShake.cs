/*
 * Flashes the ammo widget toward red while showLuckAmmo is set. Rate drops from 1 at 2 per second,
 * turns back below 0.1, and stops at 1, restarting if the flag is still on. Green and blue follow
 * rate while red stays 1.
 */
using UnityEngine;

public class EndlessSnipUIAmmoShake : MonoBehaviour
{
	public UIWidget widget;

	public EndlessSniperUIManager endlessSniperUIManager;

	private float speed;

	private float rate;

	private void Start()
	{
		this.speed = 0f;
		this.rate = 1f;
	}

	private void Update()
	{
		if (this.rate >= 1f && this.endlessSniperUIManager.showLuckAmmo && this.speed == 0f)
		{
			this.speed = -2f;
		}
		else
		{
			if (this.rate < 0.1f)
			{
				this.speed = 2f;
			}
			else
			{
				if (this.rate >= 1f)
				{
					this.rate = 1f;
					this.speed = 0f;
				}
			}
		}
		this.rate += this.speed * Time.deltaTime;
		this.widget.color = new Color(1f, this.rate, this.rate, this.widget.color.a);
	}
}
