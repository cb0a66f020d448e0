/*
 * Stacks cells vertically every frame, also in the editor. Cells are sorted by index, and only
 * active ones are placed at −startY, −startY − height and so on downward, so hidden cells leave no
 * gaps. Inactive cells keep their old positions.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GamePanelRightGrid : MonoBehaviour {

    public float startY;

    public float height;

    public bool ResponseNow;

    public GamePanelRightGridCell[] cellList;

	// Use this for initialization
	void Start () {
        Response();
	}
	
	// Update is called once per frame
	void Update () {

        Response();
	}

    public void Response()
    {
        List<GamePanelRightGridCell> cellListRes = new List<GamePanelRightGridCell>(cellList);

        cellListRes.Sort(SortByIndex);

        int num = 0;
        foreach (GamePanelRightGridCell cell in cellListRes)
        {
            if (cell.gameObject.activeSelf)
            {
                Vector3 p = cell.transform.localPosition;
                // With startY 10 and height 50, the third active cell gets y = −10 − 50 × 2 =
                // −110.
                p.y = -startY - height * num;
                cell.transform.localPosition = p;
                num++;
            }
        }
    }

    public static int SortByIndex(GamePanelRightGridCell a,GamePanelRightGridCell b)
    {
        return a.index - b.index;
    }
}
