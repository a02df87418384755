/*
 * Sorts the hand into the card groups and lets the player move single cards between them.
 * HandleCardGroup asks GameManager.CardLog for the grouped result and fills groups in order:
 * fours, then three-links, two-links and unlinked cards, with leftovers going to the next free
 * group. m_CheckArray then confirms that every dealt card was placed exactly once. Select, Insert
 * and CancelSelect share mGroupIndex, mCardIndex and mOutCard, so Insert(int) needs a prior
 * Select(…, true).
 */
using UnityEngine;
using System.Collections.Generic;

public class CoCardGroupManager : MonoBehaviour {
	/* 保存组合出来的牌, 用于校验 */
	private List<int>[] m_CheckArray;

	public CoCardGroup[] mCardGroup;
	private int mGroupIndex = -1;		/* 当前选择的牌所在的组 */
	private int mCardIndex = -1;		/* 当前选中的牌在该组中的序号 */
	private int mLastSelectCard = -1;

	private int mOutCard = -1;

	void Awake()
	{
		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			// Each group learns its own index and its manager so it can report selections back
			// with its position.
			mCardGroup[i].SetIndex(i);
			mCardGroup[i].SetGroupMgr(this);
		}

		m_CheckArray = new List<int>[23];
		for(int i = 0; i < 23; ++i)
			m_CheckArray[i] = new List<int>();
	}

	// Use this for initialization
	void Start () {
		AdjustGroupPos();
	}

	/* 屏幕宽高变化调整UI控件位置 */
	void AdjustGroupPos()
	{
		// Stretches group x positions only when the screen is wider than 960:640; at 1136x640,
		// w≈1.183 and h=1.0, so every x is multiplied by about 1.183.
		float w = Screen.width/960.0f;
		float h = Screen.height/640.0f;
		if(w > h)
		{
			float times = w/h;
			for(int i = 0; i < mCardGroup.Length; ++i)
			{
				Vector3 v = mCardGroup[i].transform.localPosition;
				v.x *= times;
				mCardGroup[i].transform.localPosition = v;
			}
		}
	}

	/*重排牌组*/
	public void ResetCardGroup(List<int>[] CurCardArray)
	{
		HandleCardGroup(CurCardArray);
	}

	/* 去除一精牌，服务器确定了，用于改变庄家选择时的状态*/
	public void RemoveCards(List<int> cards)
	{
		int num = cards.Count;
		// Marks cards already removed so a card value that appears once in the list is taken from
		// only one group.
		bool[] removed = new bool[num];

		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			bool bRemoved = false;
			for(int j = 0; j < cards.Count; ++j)
			{
				if(removed[j])
					continue;

				if(mCardGroup[i].RemoveCard(cards[j]))
				{
					removed[j] = true;
					bRemoved = true;
					num--;
				}
			}

			// Only groups that lost a card are re-laid out and re-sorted.
			if(bRemoved)
			{
				mCardGroup[i].AdjustItems();
				mCardGroup[i].ResortCardGroup();
			}
			if(num == 0)
				break;
		}

		CancelSelect();
	}

	/* 去除一张牌，服务器确定八张不出的牌后客户端应该移除一张牌会普通状态 */
	public void RemoveCard(int card)
	{
		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			if(mCardGroup[i].RemoveCard(card))
			{
				mCardGroup[i].AdjustItems();
				mCardGroup[i].ResortCardGroup();
				break;
			}
		}
		CancelSelect();
	}

	public int PeekSelectCard()
	{
		return mOutCard;
	}

	public void AddCard(int card)
	{
		// New cards always go into the last group and become its selected card.
		int groupIndex = mCardGroup.Length-1;
		int index = mCardGroup[groupIndex].AddCard(card);
		mCardGroup[groupIndex].SetSelect(index);
	}

	public void Clear()
	{
		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			mCardGroup[i].Clear();
		}

		CancelSelect();
		
		// Unlike ClearGroup, this also drops all selection state.
		mLastSelectCard = -1;
		mGroupIndex = -1;
		mCardIndex = -1;
	}

	public void ClearGroup()
	{
		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			mCardGroup[i].Clear();
		}
	}

	public void Select(int groupIndex, int cardIndex, bool bSelected)
	{
		if(bSelected)
		{
			/* 如果当前有其他组的牌被选中了，则取消该牌选中状态 */
			if(mGroupIndex != -1)
			{
				if(mGroupIndex != groupIndex)
					mCardGroup[mGroupIndex].CancelSelect();
			}

			mCardGroup[groupIndex].SelectItem(cardIndex);
			mGroupIndex = groupIndex;
			mCardIndex = cardIndex;

			/* 让插牌按钮弹出来 */
			for(int i = 0; i < mCardGroup.Length; ++i)
			{
				// Insert buttons appear on every group except the one holding the selection, as
				// targets for Insert(int).
				mCardGroup[i].ShowInsertButton(i != mGroupIndex);
			}

			// Caches the selected card for PeekSelectCard; -1 again once nothing is selected.
			mOutCard = mCardGroup[mGroupIndex].GetCard(mCardIndex);
		}
		else
		{
			// A deselect caused by pressing a card, the "Insert" button or "OutCardButton" is
			// ignored, so the selection survives until that click is handled.
			GameObject obj = UICamera.hoveredObject;
			if(obj != null)
			{
				CoCardItem cardItem = obj.GetComponent<CoCardItem>();
				if(cardItem != null || obj.name == "Insert" || obj.name == "OutCardButton")
					return;
			}
			mCardGroup[groupIndex].CancelSelect();

			for(int i = 0; i < mCardGroup.Length; ++i)
			{
				mCardGroup[i].ShowInsertButton(false);
			}
			mGroupIndex = -1;
			mCardIndex = -1;
			mOutCard = -1;
		}
	}
	/*插牌，将选择的牌插入的另一组，按外侧插牌按钮*/ 
	public void Insert(int groupIndex)
	{
		// Uses the stored selection, so a card must be selected first.
		int card = mCardGroup[mGroupIndex].GetCard(mCardIndex);
		mCardGroup[mGroupIndex].RemoveAt(mCardIndex);
		int index = mCardGroup[groupIndex].AddAndResortCard(card);
		mCardGroup[groupIndex].SetSelect(index);
	}

	/* 拖动插牌 */
	public void Insert(int groupIndex, int cardIndex, float group_x)
	{
		int card = mCardGroup[groupIndex].GetCard(cardIndex);
		mCardGroup[groupIndex].RemoveAt(cardIndex);
		// Maps the drop x to a slot between group positions, assuming at least 8 groups laid out
		// left to right. A drop in (x[i], x[i+1]] goes to group i; at or left of x[1] it goes to
		// 0, and right of x[7] it goes to 7.
		group_x += 0.1f;
		if(group_x <= mCardGroup[1].transform.position.x)
			groupIndex = 0;
		else if(group_x > mCardGroup[7].transform.position.x)
			groupIndex = 7;
		else
		{
			for(int i = 1; i < 7; i++)
			{
				if(group_x > mCardGroup[i].transform.position.x)
					if(group_x <= mCardGroup[i+1].transform.position.x)
						groupIndex = i;
			}
		}
		int index = mCardGroup[groupIndex].AddAndResortCard(card);
		mCardGroup[groupIndex].SetSelect(index);
	}


	//=====================================================================

	private void HandleCardGroup(List<int>[] CurCardArray)
	{
		LinksFind result = GameManager.CardLog.GroupedCard(CurCardArray, true);

		ClearCheck();
		
		int indexGroup = 0;
		List<int> cards = new List<int>();
		if(null != result.m_Four)
		{
			List<int> four = result.m_Four;	
			for (int i = 0; i < four.Count; i++)
			{
				int valueFour = four[i];
				for (int j = 0, count = CurCardArray[valueFour].Count; j < count; j++)
				{
					cards.Add(CurCardArray[valueFour][j]);
				}
				// Each four-group gets its own card group; the shared list is cleared afterwards
				// because SetCards receives this same list each time.
				mCardGroup[indexGroup++].SetCards(cards);
				SetCheck(cards);
				cards.Clear();
			}
		}

		if(null != result.m_ThreeLinks)
			HandleLinkGroup(CurCardArray, result.m_ThreeLinks, 3, cards, ref indexGroup);

		if(null != result.m_TwoLinks)
			HandleLinkGroup(CurCardArray, result.m_TwoLinks, 2, cards, ref indexGroup);

		if(null != result.m_NoneLinks)
			HandleLinkGroup(CurCardArray, result.m_NoneLinks, 1, cards, ref indexGroup);

		/* 把剩余不能组成组合的牌组合成一组 */
		if(cards.Count > 0)
		{
			// Holds whatever HandleLinkGroup left unplaced.
			mCardGroup[indexGroup].SetCards(cards);
			SetCheck(cards);
		}
		
		if(!Check(CurCardArray))
		{
			print("===============error==========Check(CurCardArray)=========Error====================");
		}
	}

	private void HandleLinkGroup(List<int>[] CurCardArray, List<int> linkGroup, int numLink, List<int> cards, ref int groupIndex)
	{
		int numLinkGroup = linkGroup.Count;

		// linkGroup is a flat list of bucket indices, numLink per subgroup; 6 entries with numLink
		// 3 give 2 subgroups.
		int subgroup = numLinkGroup/numLink;
		int[] guarantee_cards = new int[subgroup];
		for(int i = 0; i < subgroup; i++)
		{
			int num_card = 0;
			for(int j = 0; j < numLink; j++)
			{
				int val = linkGroup[i*numLink + j];
				num_card += CurCardArray[val].Count;
			}
			guarantee_cards[i] = num_card;
		}

		/* 对各连组已经组合了的牌的数目进行排序 */
		int[] selectIndex = new int[subgroup];
		// Orders subgroups by card count, largest first; on equal counts, the lower index is taken
		// first because the test is strict.
		for(int i = 0; i < subgroup; i++)
		{
			int max = 0;
			int index = -1;

			for(int j = 0; j < subgroup; j++)
			{
				if(guarantee_cards[j] > max)
				{
					max = guarantee_cards[j];
					index = j;
				}
			}
			guarantee_cards[index] = -1;
			selectIndex[i] = index;
		}

		for(int k = 0; k < subgroup; ++k)
		{
			int index = selectIndex[k];
			for(int i = 0; i < numLink; i++)
			{
				int linkCard = linkGroup[index*numLink + i];
				for(int j = 0; j < CurCardArray[linkCard].Count; j++)
				{
					cards.Add(CurCardArray[linkCard][j]);
				}
			}
			
			// The last group is never filled here. A subgroup with at most one card is not placed
			// either: its cards stay in the list and merge with the next subgroup or with the
			// leftovers.
			if(groupIndex < mCardGroup.Length-1)
			{
				if(cards.Count > 1)
				{
					mCardGroup[groupIndex++].SetCards(cards);
					SetCheck(cards);
					cards.Clear();
				}
			}
		}
	}

	private void CancelSelect()
	{
		if(mGroupIndex == -1)
			return;

		mCardGroup[mGroupIndex].CancelSelect();
		for(int i = 0; i < mCardGroup.Length; ++i)
		{
			mCardGroup[i].ShowInsertButton(false);
		}
		mGroupIndex = -1;
		mCardIndex = -1;
		mOutCard = -1;
	}

	void SetCheck(List<int> cards)
	{
		if(cards == null)
			return;
		
		for(int i = 0; i < cards.Count; i++)
		{
			// Card 37 goes into bucket 7.
			m_CheckArray[cards[i]/5].Add(cards[i]);
		}
	}

	void ClearCheck()
	{
		for(int i = 0; i < 23; i++)
			m_CheckArray[i].Clear();
	}

	bool Check(List<int>[] CurCardArray)
	{
		for(int i = 0; i < 23; i++)
		{
			int count = m_CheckArray[i].Count;
			if(count != CurCardArray[i].Count)
			{
				print("===============error==========CountError====================");
				return false;
			}

			// Sorts before comparing, so the match only succeeds if each CurCardArray bucket is
			// already in ascending order.
			m_CheckArray[i].Sort();
			for(int j = 0; j < count; ++j)
			{
				if(m_CheckArray[i][j] != CurCardArray[i][j])
				{
					print("===============error==========CardError====================");
					return false;
				}
			}
		}

		return true;
	}
}
