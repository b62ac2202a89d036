/*
 * Spreads the children of a UIGrid evenly across Width and centres the row on its parent, redoing
 * the layout whenever Width changes; ExecuteInEditMode makes this run in the editor too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AlignStoreButtonsBehaviour : MonoBehaviour {

	public float Width;

	private UIGrid grid;
	private Transform cachedTransform;

	private float lastWidth;

	// Use this for initialization
	private void Start () {
		grid = this.GetComponent<UIGrid>();
		cachedTransform = this.transform;
		lastWidth = Width;

        Align();
	}

    private void Update()
    {
        if (lastWidth != Width)
        {
            Align();
        }

        lastWidth = Width;
    }

	private void Align()
	{
        int childCount = cachedTransform.GetChildCount();

        if (childCount != 0)
        {
            grid.cellWidth = Width / childCount;

            // With 4 children and Width 400, cells are 100 wide and x = 100 * (-2 + 0.5) = -150,
            // which centres the row.
            cachedTransform.localPosition = new Vector3(grid.cellWidth * (-((float)childCount / 2f) + .5f), cachedTransform.localPosition.y, -1);
            grid.repositionNow = true;
        }
	}
}
