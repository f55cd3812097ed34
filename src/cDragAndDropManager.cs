/// <summary>
/// What the player is dragging. A drag from a window sets mDraggingFromWindow and clears it when the
/// item is dropped.
/// </summary>
public class cDragAndDropManager
{
    public cWindow mDraggingFromWindow;

    public bool isDraggingFromInventory()
    {
        return mDraggingFromWindow != null && mDraggingFromWindow is cWindow_Inventory;
    }
}
