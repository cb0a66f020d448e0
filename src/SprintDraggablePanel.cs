using UnityEngine;

// The map's draggable panel: boundsDistance is how far the content may be dragged past the panel's
// clip on each axis (FixMapPanelClip sets it every frame from the map size and the clip).
public class SprintDraggablePanel : MonoBehaviour {
	public Vector2 boundsDistance;
}
