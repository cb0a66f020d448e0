/*
 * Spawns a herd as an SZEvent. OnEventStart creates the summed num of every ZombieInfo, loading
 * each type's prefab from Resources under Zombies/. It places each zombie at a random point in a
 * disc of radius pastureRange around this transform with random yaw, and stores it in zombies.
 * Each zombie gets GetFreeWalkDestination and OnGetIntoNotFreeState as delegates, so it asks here
 * for new wander points and reports leaving the free state. Ticking active starts the event once
 * from Update, and checkZombieAlive ends it when no child is alive.
 */
using UnityEngine;
using System.Collections;

/*1.以放牧的方式随机生成僵尸并随机赋予方向。2.设置区域范围，如果离开区域的僵尸将会获得新地点进行移动。*/
public class ZombieGroupGenerator : SZEvent
{
	
	public ZombieInfo[] zombieInfos;
	public float pastureRange = 2;
	[HideInInspector]
	public FSMZombieAI[]    zombies;
	public float freeTime     = 10;
	private bool isStarted;
	public bool active ;
	public bool notLinkage;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if (active) {
			activeSZEvent();
			active = false;
		}
	}
	
	
	
	protected override void OnEventStart ()
	{	
		int zombieNum = 0;
		for(int i = 0 ; i < zombieInfos.Length; i++){
			zombieNum += zombieInfos[i].num;
		}
		
		zombies = new FSMZombieAI[zombieNum];
		int zombieIndex = 0;
		
		for (int j = 0; j < zombieInfos.Length; j++) {
			GameObject zombieObject = Resources.Load ("Zombies/" + zombieInfos [j].type.ToString (), typeof(GameObject)) as GameObject;
			for (int i = 0; i < zombieInfos[j].num; i++) {
				float x = 0;
				float z = 0;
				// Rejection sampling in the square keeps only points inside the disc; with
				// pastureRange 2, about 79% of tries are accepted.
				do {
					x = Random.Range (-pastureRange, pastureRange);
					z = Random.Range (-pastureRange, pastureRange);				
				} while (x * x + z * z > pastureRange * pastureRange);
			
			
				// The point is mapped through localToWorldMatrix, so the transform's scale
				// applies: with scale 2 and pastureRange 2, the world radius is 4.
				Transform zombie = Instantiate (zombieObject.transform, transform.localToWorldMatrix.MultiplyPoint (new Vector3 (x, 0, z)),
				                                Quaternion.Euler (new Vector3 (0, Random.Range (-360f, 360f), 0))) as Transform;
				GameObject zombieGameObject = zombie.gameObject;
				zombieGameObject.name = zombieObject.name;
				zombieGameObject.transform.parent = transform;
				zombieGameObject.GetComponent<FSMZombieAI> ().GetNextFreeWalkPositionDelegate = this.GetFreeWalkDestination;
				zombieGameObject.GetComponent<FSMZombieAI>().OnGetIntoNotFreeStateDelegate = this.OnGetIntoNotFreeState;
				// With freeTime 10, each zombie gets a freeRate from 10 to 15; with freeTime 0 or
				// less, it gets exactly freeTime.
				zombieGameObject.GetComponent<FSMZombieAI> ().freeRate = freeTime + ((freeTime > 0) ? Random.Range(0f,5f): 0);
				zombieGameObject.GetComponent<FSMZombieAI>().mission = mission;
				zombies [zombieIndex] = zombieGameObject.GetComponent<FSMZombieAI> ();
				zombieIndex++;
				zombieGameObject.SetActive (true);
			}
		}
		
		isStarted = true;
		StartCoroutine ("checkZombieAlive");
	}
	/// <summary>
	/// When one zombie leaves the free state, the nearest free zombie within 100 units gets
	/// freeRate 0 after 1 second. A second search does the same for the next nearest after 1.1
	/// seconds.
	/// </summary>
	public void OnGetIntoNotFreeState(FSMZombieAI zombie){
		if(notLinkage){
			return ;
		}
		FSMZombieAI fszm = null;
		float distance = 100;
		
		foreach(FSMZombieAI item in zombies){
			if(item.isFree && Vector3.Distance(item.transform.position, zombie.transform.position)<distance){
				fszm = item;
				distance = Vector3.Distance(item.transform.position, zombie.transform.position);
			}
		}
		if(fszm != null){
			StartCoroutine(changeFreeState(fszm, 1));
		}
		FSMZombieAI first = fszm;
		distance = 100;
		
		foreach(FSMZombieAI item in zombies){
			// If no other free zombie is within 100 units, fszm still holds the first pick, and
			// that zombie is set again after 1.1 seconds.
			if(item != first && item.isFree && Vector3.Distance(item.transform.position, zombie.transform.position)<distance){
				fszm = item;
				distance = Vector3.Distance(item.transform.position, zombie.transform.position);
			}
		}
		if(fszm != null){
			StartCoroutine(changeFreeState(fszm, 1.1f));
		}
	}
	
	IEnumerator changeFreeState(FSMZombieAI zombie, float delayTime){
		yield return new WaitForSeconds(delayTime);
		zombie.freeRate = 0;
	}
	
	protected override void OnEventEnd ()
	{
	}
	
	public void OnDrawGizmos ()
	{
		base.OnDrawGizmos ();
	}
	
	public Vector3 GetFreeWalkDestination ()
	{
		float x = 0;
		float z = 0;
		do {
			x = Random.Range (-pastureRange, pastureRange);
			z = Random.Range (-pastureRange, pastureRange);				
		} while (x * x + z * z >= pastureRange * pastureRange);
		
		Vector3 v3 = new  Vector3 (x, 0, z);
		return transform.localToWorldMatrix.MultiplyPoint3x4 (v3);
		
	}
	
	// 尸体数量
	public int aliveZombie ()
	{
		int result = 0;

		int n = transform.childCount;
		for (int i = 0; i < n; i++) {
			Transform child = transform.GetChild (i);
			FSMZombieAI fsmZBA = child.gameObject.GetComponent<FSMZombieAI> ();
			if (fsmZBA.isLive == true) {
				result++;
			}
		}
		return result;
	}
	//杀光了
	public bool isKillAll ()
	{
		if (aliveZombie () <= 0 && isStarted) {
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
	public class ZombieInfo
	{
		public Const.ZombieType type;
		public int num;
	}
}
