/*
 * Map button that forwards NGUI input as a message carrying its missionIndex. trigger chooses
 * which event calls Send: hover in, hover out, press, release, click or double click. Send calls
 * functionName on target, or on every transform under target when includeChildren is set. Start
 * sets mStarted and replaces target with the object named PanelLogic. OnEnable replays hover state
 * if the button was highlighted before.
 */
using UnityEngine;

public class MapButton : MonoBehaviour {

	public enum Trigger
	{
		OnClick = 0,
		OnMouseOver = 1,
		OnMouseOut = 2,
		OnPress = 3,
		OnRelease = 4,
		OnDoubleClick = 5,
	}

	#region Public properties

	public UISprite colorChangerSprie;
	public int _missionIndex;

	/// <summary>
	/// Object that will be notified of the selection.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Function to call on the target.
	/// </summary>

	public string functionName;

	/// <summary>
	/// What will trigger the callback.
	/// </summary>

	public Trigger trigger;

	/// <summary>
	/// Whether the message will also be sent to all of the target's children.
	/// </summary>

	public bool includeChildren = false;

	#endregion

	#region Private variables

	bool mStarted = false;
	bool mHighlighted = false;

	public int missionIndex {
		get {
			return _missionIndex;
		}
		set {
			_missionIndex = value;
			// The setter indexes staticMissionContent.missions, so a value outside that array
			// throws here.
			StaticMissionContent.Mission mission=GameSetting.GetInstance().staticMissionContent.missions[_missionIndex];
		}
	}
	#endregion
	
	#region Setup

	void Start ()
	{
		mStarted = true;
		
		target = GameObject.Find("PanelLogic");
	}

	void OnEnable ()
	{
		// Only after Start and while last seen highlighted, UICamera is asked again, so a
		// hover-out that was missed while disabled can still fire.
		if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
	}
	private void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut))
			{
				Send();
			}
			// mHighlighted is updated for every hover while enabled, whatever the trigger.
			mHighlighted = isOver;
		}
	}

	private void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if ((isPressed && trigger == Trigger.OnPress) ||
				(!isPressed && trigger == Trigger.OnRelease))
			{
				Send();
			}
		}
	}

	private void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	private void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	#endregion

	#region Messaging

	private void Send()
	{
		// An empty functionName means no message is sent.
		if (string.IsNullOrEmpty(functionName)) return;

		// If PanelLogic was not found, messages go to this button's own object.
		if (target == null) target = gameObject;

		if (includeChildren)
		{
			// The list includes target itself as well as all its descendants.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();

			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				// DontRequireReceiver means objects without the method are skipped quietly.
				t.gameObject.SendMessage(functionName, missionIndex, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, missionIndex, SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion
}
