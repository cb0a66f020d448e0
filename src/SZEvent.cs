using UnityEngine;

// One step of a mission's story (a zombie wave). The story starts it with activeSZEvent(); the
// subclass reports the end through OnEventDone; the story stops what is still running with stopSZEvent().
public class SZEvent : MonoBehaviour {
	public delegate void EventDoneDelegate(SZEvent e);

	public StoryController mission;
	public float endTime;
	public bool isDone;
	public EventDoneDelegate OnEventDone;
	protected bool isActive;

	protected void Awake() {
	}

	protected void Start() {
	}

	protected void Update() {
	}

	protected void OnEnable() {
	}

	protected void OnDisable() {
	}

	public void OnDrawGizmos() {
	}

	// Starts the event once; later calls do nothing.
	public void activeSZEvent() {
		if (isActive) {
			return;
		}
		isActive = true;
		OnEventStart();
	}

	public void stopSZEvent() {
		if (isActive) {
			StopAllCoroutines();
			OnEventEnd();
		}
	}

	protected virtual void OnEventStart() {
	}

	protected virtual void OnEventEnd() {
	}
}
