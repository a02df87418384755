/*
 * Shows the ready marker for the READIED and HIDE states and hides it for NORMAL.
 */
using UnityEngine;

public class PlayerReady : ReadyBase {

	void Start () {
	}

	
	protected override void OnStateChange(ReadyState state) {
		if(state == ReadyState.READIED || state == ReadyState.HIDE) {
			gameObject.SetActive(true);
		}
		else {
			gameObject.SetActive(false);
		}
	}

}
