using UnityEngine;

/// <summary>
/// Plays a face on a seat: the sprites "<index>_0" to "<index>_<mFrameNum - 1>" in turn, mFrameTime
/// seconds each, for mShowTime seconds.
/// </summary>
public class FaceAnimation : MonoBehaviour {

	public UISprite mSprite;
	public int mFrameNum = 2;
	public float mFrameTime = 0.2f;
	public float mShowTime = 3;

	private int mIndex;
	private float mfStartTime;

	public void Play(int index)
	{
		mIndex = index;
		mfStartTime = Time.realtimeSinceStartup;
		mSprite.spriteName = index.ToString() + "_0";
		gameObject.SetActive(true);
	}

	void Update()
	{
		float deltaTime = Time.realtimeSinceStartup - mfStartTime;
		if(deltaTime > mShowTime)
			gameObject.SetActive(false);
		else
			mSprite.spriteName = mIndex.ToString() + "_" + ((int)(deltaTime / mFrameTime) % mFrameNum).ToString();
	}
}
