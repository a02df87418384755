/*
 * Shows one card index on two mirrored sprites and remembers it; any index outside 0 to 111 hides
 * both sprites and stores -1, so GetCard returns -1 while nothing is shown.
 */
using UnityEngine;

public class CurOutCard : MonoBehaviour {
	
	public UISprite mLeft;

	public UISprite mRight;
	
	const int NO_CHOICE = 20;
	
	/// <summary>
	/// Starts non-negative so the SetCard(-1) in Start sees a shown state and really hides the
	/// sprites.
	/// </summary>
	private int m_nCard = NO_CHOICE;

	public void Start()
	{
		SetCard(-1);
	}

	public void SetCard(int CardIndex) {
		
		if(CardIndex > -1 && CardIndex < 112) {		
			string strTest = string.Empty;			
			if(GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG)) {
				strTest = GameManager.CardDef.GetCardShow(CardIndex).mLName;
			}
			else {
				strTest = GameManager.CardDef.GetCardShow(CardIndex).mName;
			}
			mLeft.spriteName = strTest;
			mRight.spriteName = strTest;
			if(m_nCard < 0) {
				mLeft.gameObject.SetActive(true);
				mRight.gameObject.SetActive(true);
			}
			m_nCard = CardIndex;
		}
		else {
			if(m_nCard > -1) {
				mLeft.gameObject.SetActive(false);
				mRight.gameObject.SetActive(false);
			}
			m_nCard = -1;
		}
	}

	public int GetCard() {
		return m_nCard;
	}
	
	public void Clear()	{
		SetCard(-1);
	}
}
