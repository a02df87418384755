/*
 * Multiplies the local position along the axis with the larger screen scale by the ratio of the
 * two scales, then removes itself on its first Update.
 */
using UnityEngine;

public class LibAnchorRatio : MonoBehaviour
{
	void Awake()
	{
		float scaleWidth = LibGameScreen.WidthScale;
		float scaleHeight = LibGameScreen.HeightScale;
		
		Vector3 position = this.transform.localPosition;
		
		if ( scaleWidth > scaleHeight )
		{
			position.x *= scaleWidth / scaleHeight;
		}
		else if ( scaleHeight > scaleWidth )
		{
			position.y *= scaleHeight / scaleWidth;
		}
		
		this.transform.localPosition = position;
	}
	
	void Update()
	{
		Object.Destroy( this );
	}
}
