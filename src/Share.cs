/*
 * Sets the sharing SDK key and captures a screenshot at start. A click opens sharing to five
 * platforms with that image, and a successful share is reported to the server.
 */
using UnityEngine;
using Network;

public class Share : MonoBehaviour {
	
	public Texture2D texture;
	
	static Social.ShareDelegate mDelegate;
	void Start () {
		Social.SetAppKey ("YOUR_SOCIAL_APP_KEY");
		Application.CaptureScreenshot("Screenshot.png");
	}

	void OnClick() {
		Platform[] platforms = {Platform.QQ, Platform.TENCENT_WEIBO, Platform.WEIXIN, Platform.WEIXIN_CIRCLE, Platform.SINA};
		Social.SetTargetUrl("http://www.cardgame.example");
		Social.SetQQAppIdAndAppKey("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
		Social.SetWechatAppId("YOUR_WECHAT_APP_ID");
		Social.ShareDelegate moreDelegate = new Social.ShareDelegate ((Platform platform, int stCode, string errorMsg) => {
			// Code 200 sends message 91 with this account's ID, serialized from the struct; any
			// other code only logs the error message.
			if(stCode == 200){
				MSG_CLIENT2CENTER_FIRST_SHARE msgShare;
				msgShare.mAccId = Net.msInstance.GetAccID();
				msgShare.mId = 91;

				int bytesLength = 0;
				byte[] bytes = NetWork.StructConvert.StructToBytes(msgShare, out bytesLength);
				Net.msInstance.SendMessage(bytes, bytesLength);
				Debug.Log("分享成功");
			}
			else{
				Debug.Log("分享失败" + errorMsg);
			}
		});
		
		Social.OpenShareWithImagePath (platforms, "搜索“上大人”，玩花牌赢话费。", Application.persistentDataPath + "/Screenshot.png", moreDelegate);
	}
	
	void Update () {
		
	}
}
