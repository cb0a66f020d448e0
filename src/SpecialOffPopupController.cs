using UnityEngine;

/// <summary>
/// The special offer: today's pack (specialOffPayments[specialOffIndex]), its price and content,
/// and the time left of the offer's duration.
/// </summary>
public class SpecialOffPopupController : MonoBehaviour {
	public GameEntry gameEntry;
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UILabel goldLabel;
	public UILabel cashLabel;
	public UILabel timeLabel;

	WeaponConfiguration.Payment payment;

	void Update() {
		if (payment != null) {
			timeLabel.text = System.TimeSpan.FromSeconds(secondsLeft()).ToString();
		}
		if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver) {
			OnClose();
		}
	}

	// Whole seconds from now to the end of the offer (its start plus its minutes), at least 0.
	long secondsLeft() {
		PlayerConfiguration pc = GameSetting.GetInstance().playerConfiguration;
		long end = long.Parse(pc.specialOffStartTime) / System.TimeSpan.TicksPerSecond + pc.specialOffDurationMin * 60L;
		long left = end - System.DateTime.Now.ToLocalTime().Ticks / System.TimeSpan.TicksPerSecond;
		return left > 0 ? left : 0;
	}

	public void updateData() {
		WeaponConfiguration.Payment[] offers = GameSetting.GetInstance().weaponConfiguration.specialOffPayments;
		int index = System.Math.Min(System.Math.Max(GameSetting.GetInstance().playerConfiguration.specialOffIndex, 0), offers.Length - 1);
		payment = offers[index];
		nameLabel.text = payment.name;
		priceLabel.text = (payment.dollar / 100) + GameSetting.GetInstance().wordManager.GetWord("uiShop1");
		goldLabel.text = "*" + payment.resource.gold;
		cashLabel.text = "*" + payment.resource.cash;
		timeLabel.text = System.TimeSpan.FromSeconds(secondsLeft()).ToString();
	}

	// Asks billing for the pack; what it grants arrives with the pay-success callback.
	public void OnBuy() {
		GameSetting.GetInstance().purchasePayment(payment);
	}

	public void OnClose() {
		gameEntry.updateData();
		Destroy(gameObject);
	}
}
