/*
 * Finds the player controller by one of two scene object names at start and keeps whichever of
 * PlayerPropsManager or EndlessSniperController it carries as the environment. Each LateUpdate
 * scales the head uniformly by the environment's headLargenRate. Damage calls are passed by
 * message to zombieAI as head or body hits.
 */
using UnityEngine;

/*
 * 爆头，和身体的层次问题
*/
public class ZombieHead: MonoBehaviour
{
	
	public GameObject zombieAI;
	private IZombieEnvironment iZombieEnvironment;
	// Use this for initialization
	void Start ()
	{
		GameObject o = GameObject.Find ("!!!FPS Player Main");
		if (o == null) {
			o = GameObject.Find ("EndlessSniperController");
		}
		if (o != null) {
			iZombieEnvironment = o.GetComponent<PlayerPropsManager> ();
			if(iZombieEnvironment == null){
				iZombieEnvironment = o.GetComponent<EndlessSniperController>();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void LateUpdate () {
		transform.localScale = Vector3.one * iZombieEnvironment.headLargenRate;
	}
	void FixedUpdate(){
		
	}
	void OnAnimatorIK(int layerIndex){
		Debug.Log("OnAnimatorIK:" + layerIndex);
	}
	void OnAnimatorMove(){
		Debug.Log("OnAnimatorMove");
	}
	public void ApplyDamage (float damage)
	{
		zombieAI.SendMessage ("OnHeadAttacked", damage);
	}
	public void ApplyDamageNoHeadFeature(float damage){
		zombieAI.SendMessage("OnBodyAttacked",damage);
	}
}
