using UnityEngine;

/// <summary>
/// One card shown on the UISprite of its own object; -1 hides it.
/// </summary>
public class CombCard : MonoBehaviour {

	public void SetCard(int card)
	{
		if(card < 0)
		{
			gameObject.SetActive(false);
			return;
		}
		UISprite sprite = GetComponent<UISprite>();
		if(GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
			sprite.spriteName = GameManager.CardDef.GetCardShow(card).mLName;
		else
			sprite.spriteName = GameManager.CardDef.GetCardShow(card).mName;
		gameObject.SetActive(true);
	}
}
