/*
 * Empty base class whose OnWidgetClick(ID) subclasses override to react to clicks.
 */
using UnityEngine;

public class LibClickResponseWidget : MonoBehaviour
{
	public virtual void OnWidgetClick( int ID )
	{
	}
}
