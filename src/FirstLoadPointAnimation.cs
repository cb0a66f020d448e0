/*
 * Loops a loading-dots animation: the points appear one at a time, stay for one step, all hide,
 * and the cycle repeats for as long as the object is active.
 */
using UnityEngine;
using System.Collections;

public class FirstLoadPointAnimation : MonoBehaviour {

	// Use this for initialization
    public UISprite[] loadingPoint;

    public float pointAnimationDuration = 2;

	void Start () {
        StartCoroutine(pointAnimation());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator pointAnimation()
    {
        // The duration is split evenly across the points. With 4 points and the default 2 s, each
        // wait is 0.5 s, and a full cycle of 4 + 1 + 1 = 6 waits takes 3 s.
        float deltaTime = pointAnimationDuration / loadingPoint.Length;
        while (true)
        {
            for (int i = 0; i < loadingPoint.Length; i++)
            {
                yield return new WaitForSeconds(deltaTime);
                loadingPoint[i].gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(deltaTime);
            for (int i = loadingPoint.Length - 1; i >= 0; i--)
            {
                loadingPoint[i].gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(deltaTime);
        }
    }
}
