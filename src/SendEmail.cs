using UnityEngine;

/// <summary>
/// The mail panel: opened addressed to a player.
/// </summary>
public class SendEmail : MonoBehaviour
{
	public UILabel mPlayerid;

	public void Show(string playerId)
	{
		mPlayerid.text = playerId;
		gameObject.SetActive(true);
	}
}
