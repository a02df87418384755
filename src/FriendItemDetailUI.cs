/*
 * Fills a player detail panel with id, name, sex, title, win ratio and head picture, then shows
 * it.
 */
using UnityEngine;

public class FriendItemDetailUI : MonoBehaviour {

	public UILabel mIdlable;
	public UILabel mNamelable;
	public UILabel mSexlable;
	public UILabel mTitlelable;
	public UILabel mWinlable;
	public UISprite mHeadImage;

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show(int id, string name, int sex, int title, int winratio, int headindex)
	{ 
		mIdlable.text = id.ToString();
		mNamelable.text = name;
		if(sex == 0)
		{
			mSexlable.text = "男";
		}
		else
		{
			mSexlable.text = "女";
		}
		// title is used directly as an index into PlayerData.sTitleString.
		mTitlelable.text = PlayerData.sTitleString[title];
		// winratio is in hundredths of a percent, so 5234 shows as 52.34%.
		mWinlable.text = (winratio/100f).ToString() + "%";
        // The sprite name is "H", the sex value, then the one-based head index; e.g. sex 1 and
        // index 2 give "H13".
        mHeadImage.spriteName = "H" + sex.ToString() + (headindex + 1).ToString();
		gameObject.SetActive(true);
	}
}
