/*
 * Checks that a card number and a password were both entered, tells the user the submission went
 * through, and hands both values to the player data to send. It then clears the fields and hides
 * itself.
 */
using UnityEngine;

public class CommitCard : MonoBehaviour {

	public UIInput mCode;
	public UIInput mPassword;

	public void OnCommit()
	{
		if(mCode.value == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("卡号不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}

		if(mPassword.value == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("密码不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}
		GameManager.sGameFunctionMgr.Show("信息已提交，验证成功后，系统将直接发放奖励",MessageBox.DialogType.OK,null,null);
		GameManager.msPlayerData.CommitInviteCode (mCode.value, mPassword.value);
		OnHide ();
	}

	public void OnHide()
	{
		mCode.value = string.Empty;
		mPassword.value = string.Empty;
		gameObject.SetActive (false);
	}
}
