/*
 * Sends a click to a named method on another object, passing the stored ID, while Show turns the
 * whole object on or off.
 */
using UnityEngine;

public class LibClickEnableWidget : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	
	public int mID;
	
	public void SetID( int id )
	{
		mID = id;
	}
	
	public void Show( bool bShow )
	{
		this.gameObject.SetActive( bShow );
	}

    public void OnClick()
    {
		if (eventReceiver == null)
		{
			// With no receiver assigned, a click only logs this object's name.
			print (gameObject.name);	
		}
        if (eventReceiver != null && functionName != null)
            eventReceiver.SendMessage(functionName, mID, SendMessageOptions.DontRequireReceiver);
    }
}
