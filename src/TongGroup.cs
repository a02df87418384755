using UnityEngine;

/// <summary>
/// One tong shown as a row of its cards, with a button to pick it.
/// </summary>
public class TongGroup : MonoBehaviour {

	public LibClickEnableWidget mButton;
	public CardGroup mCardGroup;

	/// <summary>Shows the tong's cards; bButton shows the button that picks it.</summary>
	public void ResetGroup(TongCard tong, bool bButton)
	{
		mCardGroup.NumMaxItem = tong.mCard.Count;
		mCardGroup.ResetGroup(tong.mCard.ToArray(), tong.mCard.Count);
		mButton.Show(bButton);
	}
}
