/*
 * On its first Update, multiplies the x scale, and the y scale if IsStretchHeight is set, by the
 * screen scales, then destroys itself so this happens once.
 */
using UnityEngine;

public class LibStretchWidth : MonoBehaviour
{
	public bool IsStretchHeight = false;

	void Update()
	{
		Vector3 scale = this.transform.localScale;
		scale.x *= LibGameScreen.WidthScale;
		
		if (IsStretchHeight)
		{
			scale.y *= LibGameScreen.HeightScale;
		}

		this.transform.localScale = scale;
		Object.Destroy(this);
	}
}
