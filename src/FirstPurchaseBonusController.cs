using UnityEngine;

/// <summary>
/// A bonus popup that only handles being closed.
/// </summary>
public class FirstPurchaseBonusController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
