/*
 * Starts the analytics library with an app key and a channel name when the component starts.
 */
using UnityEngine;

public class Analytic : MonoBehaviour {

	void Start () {
		//初始化统计函数库
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "sdr_web");
	}

	void Update () {
	
	}
}
