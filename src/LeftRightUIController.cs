/*
 * Mirrors the shooting controls for the left-hand setting. OnUpdateDate runs at Start and can be
 * called again later; it writes each control's x expression and then calls buildStack on it. In
 * left-hand mode the aim, fire, grenade, grenade-label and reload controls take plain offsets and
 * the switch button takes w-46. Otherwise each takes w minus the same offset and the switch button
 * takes 46. itemAnchor is not moved.
 */
using UnityEngine;

public class LeftRightUIController : MonoBehaviour {
	public UICalcExpression aimBtn;
	public UICalcExpression fireBtn;
	public UICalcExpression generadeBtn;
	public UICalcExpression itemAnchor;
	public UICalcExpression generadeLabel;
	public UICalcExpression reloadBtn;
	public UICalcExpression switchBtn;
	// Use this for initialization
	void Start () {
		OnUpdateDate();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnUpdateDate()
	{
		if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim)
		{
			// The two branches use matching pairs, for example 197 here and w-197 below.
			aimBtn.positionXExpression="197";
			aimBtn.buildStack();
			
			fireBtn.positionXExpression="66";
			fireBtn.buildStack();
			
			generadeBtn.positionXExpression="157";
			generadeBtn.buildStack();
			
			generadeLabel.positionXExpression="157";
			generadeLabel.buildStack();
			
			reloadBtn.positionXExpression="74";
			reloadBtn.buildStack();
			
			switchBtn.positionXExpression="w-46";
			switchBtn.buildStack();
		}else{
			aimBtn.positionXExpression="w-197";
			aimBtn.buildStack();
			
			fireBtn.positionXExpression="w-66";
			fireBtn.buildStack();
			
			generadeBtn.positionXExpression="w-157";
			generadeBtn.buildStack();
			
			generadeLabel.positionXExpression="w-157";
			generadeLabel.buildStack();
			
			reloadBtn.positionXExpression="w-74";
			reloadBtn.buildStack();
			
			switchBtn.positionXExpression="46";
			switchBtn.buildStack();
		}
	}
}
