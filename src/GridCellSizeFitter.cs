/*
 * Sets the cell size of the GridLayoutGroup on this object to the parent RectTransform's size plus
 * margins, on each axis chosen by resizeX and resizeY, whenever the component is enabled, in edit
 * mode too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode, RequireComponent(typeof(GridLayoutGroup))]
public class GridCellSizeFitter : MonoBehaviour
{
    public bool resizeX;
    public bool resizeY;

    public Vector2 margins;

    GridLayoutGroup grid;

    RectTransform parentRect;

    Vector2 tempSize;

    void Awake()
    {
        grid = GetComponent<GridLayoutGroup>();
        parentRect = transform.parent.GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        ResizeCellSize();
    }

	public void ResizeCellSize ()
    {
        tempSize = grid.cellSize;

        if(resizeX)
        {
            // Example: a parent 300 wide with margins.x of -20 gives cells 280 wide.
            tempSize.x = parentRect.rect.size.x + margins.x;
        }

        if (resizeY)
        {
            tempSize.y = parentRect.rect.size.y + margins.y;
        }

        grid.cellSize = tempSize;
    }
}
