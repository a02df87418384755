/// <summary>The sprite names of a card: mName for the normal cards, mLName for the large-card setting.</summary>
public class CardShow
{
	public string mName;
	public string mLName;
}

/// <summary>
/// Card faces. Card ids 0-109 are value*5 plus a copy (values 0-21); 110 and 111 are the two wild
/// cards, value 22.
/// </summary>
public class CardDef
{
	const int NUM_VALUE = 23;

	private CardShow[] mCardShow = new CardShow[NUM_VALUE];

	public CardDef()
	{
		for(int i = 0; i < NUM_VALUE; ++i)
		{
			mCardShow[i] = new CardShow();
			mCardShow[i].mName = "Card_" + i;
			mCardShow[i].mLName = "LCard_" + i;
		}
	}

	public CardShow GetCardShow(int card)
	{
		return mCardShow[card/5];
	}
}
