/*
 * Animates a looping fill-then-empty row by turning the objects in gs on and off according to the
 * time elapsed since Start.
 */
using UnityEngine;

public class GamePanelUILoading : MonoBehaviour {

    public GameObject[] gs;

    public float process;

    public float lastCheckRate;

    public float rate;

    private float startTime;

	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}

	// Update is called once per frame
	void Update() {
        // The step advances every 0.1 s through a 14-step cycle. When j is 0, the first i objects
        // are on and the rest off; when j is 1, the first i are off and the rest on. For example,
        // at t = 0.95 s the step is 9, giving j 1 and i 2, so gs[0] and gs[1] hide and the rest
        // show.
        float t = Time.time - startTime;
        int i = (int)(t / 0.1f);
        i = i % 14;
        int j = i / 7;
        i = i % 7;

        for (int k = 0; k < gs.Length; k++) 
        {
            if (j == 0)
            {
                if (k < i)
                {
                    gs[k].SetActive(true);
                }
                else
                {
                    gs[k].SetActive(false);
                }
            }
            else
            {
                if (k < i)
                {
                    gs[k].SetActive(false);
                }
                else
                {
                    gs[k].SetActive(true);
                }
            }
        }
	}
}
