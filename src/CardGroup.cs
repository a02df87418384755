/*
 * Shows up to NumMaxItem card sprites in a row, mSpace apart, and reuses the sprites it has made.
 * Clear hides them and resets the count. AddCard shows the next one and creates it from
 * mCardPrefab only when no spare is left.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of up to NumMaxItem card sprites made from mCardPrefab, mSpace apart; the last one drawn
/// at MaxDepth.
/// </summary>
public class CardGroup : MonoBehaviour {

	public int MaxDepth = 32;			///< 最上面一张牌的深度
	public int NumMaxItem = 5;			///< 最多的牌数
	public GameObject mCardPrefab;		///< 牌Prefab(UISprite)
	public int mSpace = 16;				///< 牌之间的间距

	private List<UISprite> mCards = new List<UISprite>();
	private int mNum = 0;

	public void ResetGroup(int[] cards, int n)
	{
		Clear();
		for(int i = 0; i < n; ++i)
			AddCard(cards[i]);
	}

	public bool IsMayAdd()
	{
		return mNum < NumMaxItem;
	}

	public void AddCard(int card)
	{
		// Cards past NumMaxItem are dropped.
		if(!IsMayAdd())
			return;
		if(mNum == mCards.Count)
			mCards.Add(NGUITools.AddChild(gameObject, mCardPrefab).GetComponent<UISprite>());

		UISprite sprite = mCards[mNum];
		if(GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
			sprite.spriteName = GameManager.CardDef.GetCardShow(card).mLName;
		else
			sprite.spriteName = GameManager.CardDef.GetCardShow(card).mName;
		// Later cards draw on top: with the defaults, depth runs from 28 to 32.
		sprite.depth = MaxDepth - NumMaxItem + 1 + mNum;
		sprite.transform.localPosition = new Vector3(mNum * mSpace, 0, 0);
		sprite.gameObject.SetActive(true);
		++mNum;
	}

	public void Clear()
	{
		for(int i = 0; i < mCards.Count; ++i)
			mCards[i].gameObject.SetActive(false);
		mNum = 0;
	}
}
