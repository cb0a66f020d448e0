/*
 * Runs a timed zombie wave as an SZEvent, and OnEventStart records markTime and starts two
 * coroutines. GenerateZombies spawns, once per second, as many zombies as the curve gives for the
 * elapsed whole seconds, each a random zombieList entry parented under this transform.
 * checkZombieAlive polls each second until endTime has passed and no child is alive, then sets
 * isDone and raises OnEventDone.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ZombieGeneratorCurve : SZEvent
{
	
	public AnimationCurve generateCurve;
	public Vector3 randomPositionRange;
	public bool randomDirection;
	
	private bool isStarted;
	
	public Zombie[] zombieList;
	
	private float markTime;
	// Use this for initialization
	protected new void Start ()
	{
		base.Start();
		Debug.Log("Zombie_Generator start");
	}
	
	protected new void Awake ()
	{
	}
	
	// Update is called once per frame
	protected new void Update ()
	{
	}

	protected new void OnEnable ()
	{
	}

	protected new void OnDisable ()
	{
	}
		
	protected IEnumerator GenerateZombies ()
	{
		while (true) {
			int currentTime = (int)(Time.time - markTime);
			// Both the time and the curve value are truncated: at 3.8 s the curve is read at 3,
			// and a value of 2.7 spawns 2 zombies; values below 1 spawn none.
			int num = (int)generateCurve.Evaluate (currentTime);	
			for (int i=0; i< num; i++) {
				Quaternion q;
				if (randomDirection == false) {
					q = transform.rotation;
				} else {
					q = Random.rotation;
					q.eulerAngles = new Vector3 (0, q.eulerAngles.y, 0);
				}
				// Offsets run from 0 up to each range component, so the spawn box extends only in
				// the positive directions from the transform.
				Vector3 p = new Vector3 (transform.position.x + Random.Range (0, randomPositionRange.x),
							transform.position.y + Random.Range (0, randomPositionRange.y),
							transform.position.z + Random.Range (0, randomPositionRange.z));
				int n = Random.Range (0, zombieList.Length);
				Transform zombieObject = Instantiate (zombieList [n].zombie, p, q) as Transform;
				zombieObject.gameObject.name = zombieList [n].zombie.gameObject.name;
				zombieObject.gameObject.SetActive (true);
				zombieObject.GetComponent<FSMZombieAI>().mission = mission;
				zombieObject.parent = transform;
			}
			
			// The check follows the spawn loop, so the batch for the second that passes endTime is
			// still spawned.
			if (Time.time - markTime > endTime) {
				break;
			}
			yield return new WaitForSeconds (1);
		}
		yield return null;
	}

	protected override void OnEventStart ()
	{
		base.OnEventStart ();
		isStarted = true;
		markTime = Time.time;
		isDone = false;
		StartCoroutine ("GenerateZombies");
		StartCoroutine("checkZombieAlive");
	}

	protected override void OnEventEnd ()
	{
		base.OnEventEnd ();
		Debug.Log ("Zombie_Generator OnEventEnd");
	}
	
	// 尸体数量
	public int aliveZombie ()
	{
		int result = 0;
		int n = transform.childCount;
		for (int i = 0; i < n; i++) {
			Transform child = transform.GetChild (i);
			FSMZombieAI fsmZBA = child.gameObject.GetComponent<FSMZombieAI> ();
			if (fsmZBA != null && fsmZBA.gameObject != null && fsmZBA.isLive == true) {
				result++;
			}
		}
		return result;
	}
	
	//杀光了
	public bool isKillAll ()
	{
		if (Time.time - markTime > endTime && aliveZombie () <= 0 && isStarted) {
			return true;
		}
		return false;
	}
	
	private IEnumerator checkZombieAlive ()
	{
		while (!isKillAll()) {
			yield return new WaitForSeconds (1f);
		}
		isDone = true;
		if (OnEventDone != null) {
			OnEventDone(this);
		}
		yield return null;
	}
	[System.Serializable]
	public class Zombie
	{
		public Transform zombie;
		public int level;
	}
}
