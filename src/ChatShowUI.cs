using UnityEngine;

/// <summary>
/// Chat bubble of a seat: shows a text for mShowTime seconds.
/// </summary>
public class ChatShowUI : MonoBehaviour {

	public UILabel mText;
	public float mShowTime = 3;

	private float mfStartTime;

	public void SetText(string text)
	{
		mText.text = text;
		mfStartTime = Time.realtimeSinceStartup;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if(Time.realtimeSinceStartup - mfStartTime > mShowTime)
			gameObject.SetActive(false);
	}
}
