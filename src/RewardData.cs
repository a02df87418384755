/// <summary>
/// Whether a reward waits to be taken, shown by the table menu's reward icons.
/// </summary>
public class RewardData
{
	private bool mIsShowIcon;
	private TableMenuMange mTableUI;

	public bool IsShowIcon()
	{
		return mIsShowIcon;
	}

	public void SetShowIcon(bool isShow)
	{
		mIsShowIcon = isShow;
		if(mTableUI != null)
		{
			mTableUI.RewardIcon();
		}
	}

	public void SetTableUI(TableMenuMange ui)
	{
		mTableUI = ui;
		if(mTableUI != null)
		{
			mTableUI.RewardIcon();
		}
	}
}
