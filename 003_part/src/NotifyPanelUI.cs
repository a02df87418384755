using UnityEngine;

public class NotifyPanelUI : MonoBehaviour
{
	public void UpdateUI()
	{
	}
}
