/*
 * Mission-select button that sends functionName, with its missionIndex as the argument, when its
 * chosen pointer trigger fires. The message goes to a target object, or to every transform beneath
 * it. Start replaces any assigned target with the object named "PanelLogic", and Send falls back
 * to this button when target is null.
 */
using UnityEngine;

public class DebugMapButton : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	public GameObject target;
	public string functionName;
	public Trigger trigger;

	public bool includeChildren = false;

	bool mStarted = false;
	bool mHighlighted = false;

	private int _missionIndex;

	public int missionIndex {
		get
		{
			return _missionIndex;
		}
		// Setting the index also relabels the child "Label" as the index minus one, an underscore
		// and the mission name, so index 5 shows "4_" followed by the name.
		set { 
			_missionIndex = value;
			UILabel label = this.gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			StaticMissionContent.Mission mission = GameSetting.GetInstance ().staticMissionContent.missions[_missionIndex];
            label.text = _missionIndex-1 + "_" + mission.missionName;
		}
	}


	
	void Start(){ 
		mStarted = true; 
		
		target = GameObject.Find ("PanelLogic");
	}



	void OnEnable()
	{
		// Re-applies hover state after a re-enable, but only once Start has run and the button was
		// last highlighted.
		if (mStarted && mHighlighted)
			OnHover(UICamera.IsHighlighted(gameObject));
	}
	
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
			    (!isOver && trigger == Trigger.OnMouseOut))
			{
				Send();
			}
			mHighlighted = isOver;
		}
	}
	
	void OnPress (bool isPressed)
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

	void  OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Send();
		}
	}
	void  OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
		{
			Send();
		}
	}
	
	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;

		if(includeChildren){
			// The result includes the target's own transform, so the target itself also receives
			// the message.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			for(int i =0, imax = transforms.Length; i < imax; i++)
			{
				Transform t = transforms[i];
				// DontRequireReceiver lets objects without the method be skipped without an error.
				t.gameObject.SendMessage(functionName,missionIndex,SendMessageOptions.DontRequireReceiver);
			}
		}else{
			target.SendMessage(functionName,missionIndex,SendMessageOptions.DontRequireReceiver);
		}
	}
}
