/*
 * Lets the player pick a head picture. Each toggle handler records its one-based choice from 1 to
 * 6 while that toggle is on. OnChangeHead sends the zero-based index to the player data and closes
 * the panel.
 */
using UnityEngine;

public class HeadSelect : MonoBehaviour {

	private int mHeadIndex = 1;

	public void OnChangeHead()
	{
		if(GameManager.msPlayerData != null)
		{
			// Converts the choice to zero-based, so the fourth head sends 3.
			GameManager.msPlayerData.ChangeHead(mHeadIndex-1);
		}

        gameObject.SetActive(false);
	}

    public void OnBack()
    {
        gameObject.SetActive(false);
    }

	public void OnHead1()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 1;
		}
	}
	
	public void OnHead2()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 2;
		}
	}
	
	public void OnHead3()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 3;
		}
	}
	
	public void OnHead4()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 4;
		}
	}
	
	public void OnHead5()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 5;
		}
	}
	
	public void OnHead6()
	{
		if(UIToggle.current.value)
		{
			mHeadIndex = 6;
		}
	}
}
