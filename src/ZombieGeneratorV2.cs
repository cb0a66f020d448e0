/*
 * Spawns a fixed-size zombie wave as an SZEvent. OnEventStart loads one prefab per zombieList
 * entry from Resources under Zombies/ by the type's name. It then starts GenerateZombies, which
 * creates num zombies one every deltaTime seconds with random type and position and optional
 * random yaw, and it also starts checkZombieAlive. The event finishes, setting isDone and raising
 * OnEventDone, only after all num zombies have been spawned and no child of this transform is
 * alive.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class ZombieGeneratorV2: SZEvent {
	public int num;
	public float deltaTime = 1;
	public Vector3 randomPositionRange;
	public bool randomDirection;
	private bool isStarted;
	
	private bool isGeneratorAll ;
	public Const.ZombieType[] zombieList;
	private GameObject[] zombieObjects;
	
	

	 
	protected IEnumerator GenerateZombies ()	
	{
		Debug.Log("GenerateZombies");
		for (int i=0; i< num; i++) {
			Quaternion q;
			if (randomDirection == false) {
				q = transform.rotation;
			} else {
				q = Random.rotation;
				q.eulerAngles = new Vector3 (0, q.eulerAngles.y, 0);
			}
			Vector3 p = new Vector3 (transform.position.x + Random.Range (0, randomPositionRange.x),
						transform.position.y + Random.Range (0, randomPositionRange.y),
						transform.position.z + Random.Range (0, randomPositionRange.z));
			int n = Random.Range (0, zombieList.Length);
			 
			GameObject zombieObject = zombieObjects[n];
			Transform zombie = Instantiate (zombieObject.transform, p, q) as Transform ;
			Debug.Log("Zombie:"+zombieObject.name);
			zombie.gameObject.name = zombieObject.name;
			zombie.gameObject.SetActive(true);
			zombie.GetComponent<FSMZombieAI>().mission = mission;
			zombie.parent = transform;
			
			yield return new WaitForSeconds(deltaTime);
		}
		isGeneratorAll = true;
	} 
	
	
	protected override void OnEventStart ()
	{
		base.OnEventStart ();
		isStarted = true;
		isDone = false;
		isGeneratorAll = false;
		// zombieObjects must be filled before GenerateZombies starts, because GenerateZombies
		// indexes this array with the same random index it draws for zombieList.
		zombieObjects = new GameObject[zombieList.Length];
		for(int i = 0 ;i < zombieList.Length ; i++){
			zombieObjects[i] = Resources.Load("Zombies/"+zombieList[i].ToString(), typeof(GameObject)) as GameObject;
		}
		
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
			// Every child of this transform must carry an FSMZombieAI, because isLive is read
			// without a null check.
			if (fsmZBA.isLive == true) {
				result++;
			}
		}
		return result;
	}
	
	//杀光了
	public bool isKillAll ()
	{
		// isGeneratorAll keeps the event open while spawning continues, even if every zombie
		// spawned so far is dead.
		if (aliveZombie () <= 0 && isStarted && isGeneratorAll) {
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
}
