/*
 * Sizes an image with the aspect ratio bounds.x : bounds.y so that it fits inside the root's width
 * and height. The attribute makes it run every frame in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LoadingImageScaler : MonoBehaviour {
	public UIRoot root;
	public Vector2 bounds=Vector2.zero;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float boundsX = root.GetFixedWidth();
        float boundsY = root.activeHeight;
        float boundsRate = boundsX / boundsY;

        float boundsExpectRate = bounds.x / bounds.y;

        float width, height;

        // Example: a 1280 x 720 root (1.78) with 4 : 3 bounds (1.33) is not narrower, so height is
        // 720 and width is 720 * 4 / 3 = 960.
        if( boundsRate < boundsExpectRate ) {
            width = boundsX;
            height = boundsX * ( bounds.y / bounds.x );
        }
        else {
            width = boundsY * ( bounds.x / bounds.y );
            height = boundsY;
        }
        transform.localScale = new Vector3( width , height ,1);
	}
}
