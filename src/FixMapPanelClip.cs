/*
 * Every frame, also in the editor, sizes the panel's clip to the screen's aspect ratio at a height
 * of 423. It then sets the draggable panel's bounds from how far the map's scale exceeds the
 * visible area, where the visible height is the root's active height minus 57.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixMapPanelClip : MonoBehaviour {

    private UIPanel panel;

    private SprintDraggablePanel draggablePanel;

    public UIRoot root;

    public GameObject map;

    public Vector2 moveBounds = new Vector2(100, 50);

	// Use this for initialization
	void Start () {
        panel = GetComponent<UIPanel>();
        draggablePanel = GetComponent<SprintDraggablePanel>();
        root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
	}
	
	// Update is called once per frame
	void Update () {

        float height = root.activeHeight;
        float width = root.GetFixedWidth();
        height -= 57;

        moveBounds = new Vector2(map.transform.localScale.x - width, map.transform.localScale.y - height);

        // The clip width is Screen.width × 480 / Screen.height, so a 16:9 screen gives about
        // 853.3.
        panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, Screen.width * 480f / Screen.height, 423);
        draggablePanel.boundsDistance = new Vector2(panel.clipRange.z - moveBounds.x - panel.clipSoftness.x, panel.clipRange.w - moveBounds.y - panel.clipSoftness.y);

	}
}
