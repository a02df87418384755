/*
 * Shows tong groups, then winning card unions, as a row of CardGroup instances created from
 * PreGroup on demand. Groups are spaced DiffSpace apart, mirrored for right alignment. Groups are
 * reused and hidden rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayGroup : MonoBehaviour {
	
	public enum AlignMode { ALIGN_LEFT = 0 , ALIGH_RIGHT = 1};

	public AlignMode mAlignmode;///< 对齐方式
	public int DiffSpace;		///< 牌组之间的间距
	public List<CardGroup> TipGroups;  ///<牌组列表
	public GameObject PreGroup;		///< 牌组Prefab
	
	void Awake()
	{
		if(TipGroups == null)
			TipGroups = new List<CardGroup>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void ResetGroup(List<TongCard> tList)
	{
		int tongNum = tList != null ? tList.Count : 0;
		int cardGroup = TipGroups.Count;
		// Grows the pool only when needed; groups beyond the requested count are hidden.
		if(tongNum > cardGroup)
		{
			for (int i = cardGroup; i < tongNum; i++)
		    {
				AddGroup();
		    }
			AdjustGroupPos();
		}

		for (int i = 0; i < cardGroup; i++)
		{
			TipGroups[i].gameObject.SetActive(i < tongNum);
		}
		for (int i = 0; i < tongNum; i++)
		{
			int n = tList[i].mCard.Count;
			int[] array = tList[i].mCard.ToArray();
			TipGroups[i].ResetGroup(array, n);
		}
	}
	
	public void ResetGroup(List<CardUnion> CardUnionList, List<TongCard> tList)
	{
		ResetGroup(tList);
		int tongNum = tList != null ? tList.Count : 0;
		int cardUnion = CardUnionList != null ? CardUnionList.Count : 0;
		
		// Union groups come right after the tong groups, so union i uses group tongNum + i.
		int num = tongNum + cardUnion;
		if(num > TipGroups.Count)
		{
			for(int i = 0, add = num - TipGroups.Count; i < add; i++)
				AddGroup();
			AdjustGroupPos();
		}
		
		for(int i = tongNum; i < TipGroups.Count; ++i)
		{
			TipGroups[i].gameObject.SetActive(i < num);
		}

		
		/* 把胡牌牌墩组合显示出来 */
		int[] cards = new int[3];
		int linkGroup = 3;
		for(int i = 0; i < cardUnion; ++i)
		{
			linkGroup = 3;
			CardUnion cUnion = CardUnionList[i];
			switch(cUnion.LinkType)
			{
				case HuCardUnionType.SINGLE:
					linkGroup = 1;
					break;
				case HuCardUnionType.TWO:
				case HuCardUnionType.TWOLINK:
					linkGroup = 2;
					break;
				case HuCardUnionType.THREE:
				case HuCardUnionType.THREELINK:
					linkGroup = 3;
					break;
				default:
					// An unknown union type shows an empty group.
					linkGroup = 0;
					break;
			}

			for(int j = 0; j < linkGroup; j++)
			{
				cards[j] = cUnion[j];
			}
			
			TipGroups[tongNum + i].ResetGroup(cards, linkGroup);
		}
	}
	
	private void AddGroup()
	{
		GameObject newTip = Instantiate(PreGroup) as GameObject;
		
		CardGroup cardGroup = newTip.GetComponent<CardGroup>();
		cardGroup.MaxDepth = 32;
		cardGroup.NumMaxItem = 5;
		cardGroup.transform.parent = transform;
		cardGroup.transform.localScale = new Vector3(1, 1, 1);
		cardGroup.transform.localRotation = new Quaternion(0, 0, 0, 1);
		
		int i = 0;
		// Inserts before the first group with a smaller NumMaxItem, keeping the list in descending
		// order of capacity. New groups have capacity 5.
		for (; i < TipGroups.Count; i++)
		{
			CardGroup curGroup = TipGroups[i];
			if (cardGroup.NumMaxItem > curGroup.NumMaxItem)
			{
				TipGroups.Insert(i, cardGroup);
				break;
			}
		}
		if (i == TipGroups.Count)
		{
			TipGroups.Add(cardGroup);
		}
	}
	
	/// <summary>
	/// Group i sits at i × DiffSpace; with 40 spacing, group 2 is at x=80, or −80 when
	/// right-aligned.
	/// </summary>
	private void AdjustGroupPos()
	{
		for (int i = 0; i < TipGroups.Count; i++)
		{
			CardGroup curGroup = TipGroups[i];
			float x = i * DiffSpace;
			
			if (mAlignmode == AlignMode.ALIGH_RIGHT)
				x = -x;
			curGroup.transform.localPosition = new Vector3(x, 0, 0);
		}
	}
}
