using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One column of the hand: CoCardItem tiles made from mItemPrefab, stacked mItemSpace apart, the
/// selected one raised by mSelectHeight. Its Insert button moves the manager's selected card here.
/// </summary>
public class CoCardGroup : MonoBehaviour {

	public GameObject mItemPrefab;				///< 牌Prefab
	public LibClickEnableWidget mInsertButton;	///< 插牌按钮
	public int mItemSpace = 30;					///< 牌之间的间距
	public int mSelectHeight = 20;				///< 选中的牌抬起的高度

	private int mIndex;
	private CoCardGroupManager mGroupMgr;
	private List<CoCardItem> mItems = new List<CoCardItem>();
	private CoCardItem mSelectItem;

	void Awake()
	{
		mInsertButton.eventReceiver = gameObject;
		mInsertButton.functionName = "OnInsert";
		mInsertButton.Show(false);
	}

	public void SetIndex(int index)
	{
		mIndex = index;
	}

	public void SetGroupMgr(CoCardGroupManager mgr)
	{
		mGroupMgr = mgr;
	}

	public void SetCards(List<int> cards)
	{
		Clear();
		for(int i = 0; i < cards.Count; ++i)
			NewItem(cards[i]);
		ResortCardGroup();
	}

	/// <summary>Adds the card at the end; returns its index.</summary>
	public int AddCard(int card)
	{
		CoCardItem item = NewItem(card);
		AdjustItems();
		return mItems.IndexOf(item);
	}

	/// <summary>Adds the card where it sorts; returns its index.</summary>
	public int AddAndResortCard(int card)
	{
		CoCardItem item = NewItem(card);
		ResortCardGroup();
		return mItems.IndexOf(item);
	}

	/// <summary>Takes the card out, leaving the layout to AdjustItems; false when it is not here.</summary>
	public bool RemoveCard(int card)
	{
		for(int i = 0; i < mItems.Count; ++i)
		{
			if(mItems[i].Card == card)
			{
				DeleteItem(i);
				return true;
			}
		}
		return false;
	}

	public void RemoveAt(int index)
	{
		DeleteItem(index);
		AdjustItems();
	}

	public int GetCard(int index)
	{
		return mItems[index].Card;
	}

	/// <summary>Closes the column up: ids, depths and positions follow the order of the items.</summary>
	public void AdjustItems()
	{
		for(int i = 0; i < mItems.Count; ++i)
		{
			CoCardItem item = mItems[i];
			item.SetID(i);
			item.Depth = i + 1;
			item.Pos = i * mItemSpace + (item == mSelectItem ? mSelectHeight : 0);
		}
	}

	public void ResortCardGroup()
	{
		mItems.Sort((a, b) => a.Card.CompareTo(b.Card));
		AdjustItems();
	}

	/// <summary>Selects the card through the manager, as a tap on it does.</summary>
	public void SetSelect(int index)
	{
		mGroupMgr.Select(mIndex, index, true);
	}

	public void SelectItem(int index)
	{
		mSelectItem = mItems[index];
		AdjustItems();
	}

	public void CancelSelect()
	{
		mSelectItem = null;
		AdjustItems();
	}

	public void ShowInsertButton(bool bShow)
	{
		mInsertButton.Show(bShow);
	}

	public void Clear()
	{
		for(int i = mItems.Count - 1; i >= 0; --i)
			DeleteItem(i);
	}

	//==============================================================

	CoCardItem NewItem(int card)
	{
		GameObject obj = NGUITools.AddChild(gameObject, mItemPrefab);
		CoCardItem item = obj.GetComponent<CoCardItem>();
		item.GetSprite();
		item.OnSelectedItem = OnSelectedItem;
		item.OnDragItem = OnDragItem;
		item.Card = card;
		mItems.Add(item);
		return item;
	}

	void DeleteItem(int index)
	{
		CoCardItem item = mItems[index];
		if(item == mSelectItem)
			mSelectItem = null;
		mItems.RemoveAt(index);
		item.Clear();
		Destroy(item.gameObject);
	}

	void OnSelectedItem(int id, bool bSelected)
	{
		mGroupMgr.Select(mIndex, id, bSelected);
	}

	void OnDragItem(int id, bool bDrag, float pos_x)
	{
		mGroupMgr.Insert(mIndex, id, pos_x);
	}

	void OnInsert(int id)
	{
		mGroupMgr.Insert(mIndex);
	}
}
