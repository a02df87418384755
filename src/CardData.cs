using System.Collections.Generic;

/// <summary>A tong: the cards of one shown group.</summary>
public class TongCard
{
	public List<int> mCard = new List<int>();
}

/// <summary>The kind of a union in a winning hand.</summary>
public enum HuCardUnionType
{
	SINGLE = 0,		//单张
	TWO,			//对子
	TWOLINK,		//两张连
	THREE,			//三张
	THREELINK		//三张连
}

/// <summary>One union of a winning hand: its kind and its cards.</summary>
public class CardUnion
{
	public HuCardUnionType LinkType;
	public List<int> mCard = new List<int>();

	public int this[int index]
	{
		get{ return mCard[index]; }
	}
}

/// <summary>A winning hand: the main jing value, its unions and its hu count.</summary>
public class HuCardStruct
{
	public int MainJing;
	public List<CardUnion> mCardUnionList = new List<CardUnion>();
	public int numHu;
}

/// <summary>The result of a won round.</summary>
public class QingHu
{
	public uint WinPlayerID;
	public HuCardStruct mHuStruct = new HuCardStruct();
	public int PoNum;
	public int Reward;
	public int LastCard;
	public List<TongCard> mCardTongList = new List<TongCard>();
	public List<PlayerHuData> mPlayerData = new List<PlayerHuData>();
}

/// <summary>One player's part of a round's result.</summary>
public class PlayerHuData
{
	/// <summary>In the order of PlayerHuInfo's TypeString.</summary>
	public enum HuType
	{
		WIN = 0,		//赢
		ZIMO,			//自摸
		FANGCHONG,		//放冲
		FANGCHONG2,		//放冲
		LOSE,			//输
		LOSE2,			//输
		HUANG			//黄牌
	}

	public uint mPlayerID;
	public int mMoney;
	public int Reputation;
	public HuType mHuType;
}
