/*
 * Counts down whole seconds in real time from the value given to Show, updates the label when the
 * second changes and hides itself near the end.
 */
using UnityEngine;

public class TableClockUI : MonoBehaviour {

	public UILabel mTimeLabel;

	private float mShowTime;
	private float mfStartTime;
	private int mnTime;
	
	public AudioClip mTipSound;

	// Use this for initialization
	void Start () {
		Hide();
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public void Show(int nTime) {
		mnTime = nTime;
		mShowTime = nTime;
		mfStartTime = Time.realtimeSinceStartup;
		mTimeLabel.text = nTime.ToString();
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		float deltaTime = Time.realtimeSinceStartup - mfStartTime;
		// Hides once elapsed time passes nTime - 1, so a count from 10 shows 10 down to 1 and
		// never 0. The tip sound plays on each new second at or below 5.
		if(deltaTime > mShowTime - 1) {
			gameObject.SetActive(false);
		}
		else {
			int nTime = (int)(mShowTime - deltaTime);
			if(nTime != mnTime) {
				mnTime = nTime;
				mTimeLabel.text = nTime.ToString();
				if(mnTime <= 5 && mTipSound != null) {
					SoundMgr.msInstance.PlaySound(mTipSound);
				}
			}
		}
	}
}
