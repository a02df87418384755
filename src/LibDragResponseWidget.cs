/*
 * Empty base drag handler; subclasses override start, move (game-unit delta) and stop.
 */
using UnityEngine;

public class LibDragResponseWidget : MonoBehaviour
{
	public virtual void OnStartDrag()
	{
	}
	
	public virtual void OnStopDrag()
	{
	}
	
	public virtual void OnMoveDrag( Vector2 delta ) 
	{
	}
}
