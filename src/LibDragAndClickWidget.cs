/*
 * Turns drag, press and click events into calls on a drag handler and a click handler. Drag deltas
 * are converted from screen units to game units before each OnMoveDrag. The first delta of a drag
 * also fires OnStartDrag, and releasing after a drag fires OnStopDrag.
 */
using UnityEngine;

public class LibDragAndClickWidget : MonoBehaviour
{
	public LibDragResponseWidget	DragWidget;
	public LibClickResponseWidget	ClickResWidget;
	
	public GameObject clickEventReceiver;
	public string clickFuntionName;		
	public int ID;
	
	private bool m_bIsDrag = false;
	private bool m_bIsClick = false;
	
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
		// Every press sets the click flag, but a release that ends a drag clears it, so a later
		// OnClick is ignored.
		m_bIsClick = true;
		
		if (!isPressed && m_bIsDrag)
		{
			m_bIsClick = false;
			m_bIsDrag = false;
			DragWidget.OnStopDrag();
		}
	}

    void OnClick()
    {
		if (m_bIsClick)
		{
			// ClickResWidget takes precedence over the SendMessage receiver.
			if (ClickResWidget != null)
			{
				ClickResWidget.OnWidgetClick(ID);
			}
			else if (clickEventReceiver != null && clickFuntionName != null)
			clickEventReceiver.SendMessage(clickFuntionName, ID, SendMessageOptions.DontRequireReceiver);
		}
    }
}
