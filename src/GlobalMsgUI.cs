/*
 * Scrolls the global messages across the screen as one label. UpdateUI joins every message with
 * wide spacing. Update moves the label left at speed units per second until it has passed out of
 * view, then puts it back at the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalMsgUI : MonoBehaviour {

	private UILabel mMessageText;
	private int mLength;
	public float speed = 80;
	private Vector3 pos;

    void Awake()
    {
        mMessageText = gameObject.GetComponent<UILabel>();
    }

	void OnEnable()
	{
		if(GameManager.msGlobalMsgData != null)
		{
			GameManager.msGlobalMsgData.SetUI(this);
		}
	}
	
	void OnDisable()
	{
		if(GameManager.msGlobalMsgData != null)
		{
			GameManager.msGlobalMsgData.SetUI(null);
		}
	}

    public void UpdateUI()
    {
		mMessageText.text = string.Empty;
        List<string> temp = GameManager.msGlobalMsgData.GetMsgList();
        for (int i = 0; i < temp.Count; i++)
            mMessageText.text += temp[i] + "              ";
    }

	void Update () 
    {
		// Estimates the text width as 24 units per character; e.g. 20 characters give 480, so the
		// label wraps once its x reaches -890.
		mLength = mMessageText.text.Length * 24;
		
        if (mLength == 0) return;
        
        Debug.Log(mMessageText.text);
		Debug.Log(mMessageText.text.Length);
		if(transform.localPosition.x + mLength <= -410f)
		{
			pos = transform.localPosition;
			// Restarts the scroll from x = 290.
			pos.x = 290f;
			transform.localPosition = pos;
		}
		else 
		{
            Debug.Log("22222");
			float distance = Time.deltaTime * speed;
			pos = transform.localPosition;
			pos.x -= distance;
			transform.localPosition = pos;
		}
    }
}
