/*
 * Drag-only form of the same handling: screen deltas become game units for DragWidget, with
 * OnStartDrag before the first delta and OnStopDrag on release.
 */
using UnityEngine;

public class LibDragEnableWidget : MonoBehaviour
{
	public LibDragResponseWidget DragWidget;
	
	private bool m_bIsDrag = false;
	
    void OnDrag(Vector2 delta)
    {
		if (!m_bIsDrag)
		{
			m_bIsDrag = true;
			DragWidget.OnStartDrag();
			delta.x = LibGameScreen.ScreenSizeToGameSize(delta.x);
			delta.y = LibGameScreen.ScreenSizeToGameSize(delta.y);
			DragWidget.OnMoveDrag(delta);
		}
		else
		{
			delta.x = LibGameScreen.ScreenSizeToGameSize(delta.x);
			delta.y = LibGameScreen.ScreenSizeToGameSize(delta.y);
			DragWidget.OnMoveDrag(delta);
		}
    }
	
	void OnPress(bool isPressed)
	{
		// A release with no drag before it does nothing.
		if (!isPressed && m_bIsDrag)
		{
			m_bIsDrag = false;
			DragWidget.OnStopDrag();
		}
	}
}
