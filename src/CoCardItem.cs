/*
 * Displays one card sprite in a group and reports select and drag gestures through two delegates,
 * keyed by mID. GetSprite must run before Depth, Pos or Card are used.
 */
using UnityEngine;

public class CoCardItem : MonoBehaviour {

	public delegate void OnSelectedItemType(int id, bool bIsSelected);
	public OnSelectedItemType OnSelectedItem;
	
	public delegate void OnDragItemType(int id, bool bDrag, float pos_x);
	public OnDragItemType OnDragItem;

	public bool mIsDrag = false;
	private bool mIsPress = false;

	private UISprite sprite;
	
	private int mCard;

	public int mID;
	public void SetID(int id)
	{
		mID = id;
	}

	public void GetSprite()
	{
		sprite = gameObject.GetComponent<UISprite>();
	}

	public int Depth
	{
		set{ sprite.depth = value; }
		get{ return sprite.depth; }
	}

	public int Pos
	{
		set
		{ 
			// z is set to minus the depth, so higher-depth cards sit nearer the camera.
			transform.localPosition = new Vector3(0, value, -sprite.depth); 
		}
		
		get
		{ 
			return (int)transform.localPosition.y;
		}
	}

	public int Card
	{
		set
		{ 
			mCard = value;
			CardShow card_show = GameManager.CardDef.GetCardShow(mCard);
			// Uses mLName while CARD_CONFIG is open and mName otherwise.
			if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
				sprite.spriteName = card_show.mLName;
			else
				sprite.spriteName = card_show.mName;
		}
		
		get
		{ 
			return mCard;
		}
	}

	public bool Visible
	{
		set{ gameObject.SetActive(value); }
	}

	public void Clear()
	{
		transform.parent = null;
	}

	//==============================================================

	void OnSelect(bool isSelected)
	{
		OnSelectedItem(mID, isSelected);
	}

	void OnDrag()
	{
		mIsDrag = true;

		Vector3 vec = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// The card follows the pointer, 0.3 world units above it.
		transform.position = new Vector3(vec.x, vec.y + 0.3f, vec.z);
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
			mIsPress = true;

		// A release that ends a drag reports the final world x, which
		// CoCardGroupManager.Insert(int, int, float) maps to a target group.
		if(!isPressed && mIsDrag)
		{
			OnDragItem(mID, mIsDrag, transform.position.x);
			mIsDrag = false;
		}
	}
}
