using UnityEngine;

/// <summary>
/// Scales the object by the manual height over the pixel height, undoing pixel scaling.
/// </summary>
[ExecuteInEditMode]
public class FixMapScale : MonoBehaviour {

    public UIRoot root;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {

    }
	
	// Update is called once per frame
	void Update () {
        float s = root.manualHeight / (float)Screen.height;
        transform.localScale = new Vector3(s, s, s);
	}
}
