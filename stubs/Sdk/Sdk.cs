// Stand-ins for the analytics SDK (Umeng) and the share SDK (Social): they reach no service. They keep
// what they are given and answer from their input.
using System.IO;

namespace Umeng
{
	public static class Analytics
	{
		public static string AppKey;
		public static string ChannelId;

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
		}
	}
}

public enum Platform { QQ, TENCENT_WEIBO, WEIXIN, WEIXIN_CIRCLE, SINA }

public static class Social
{
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static string AppKey, TargetUrl, QQAppId, QQAppKey, WechatAppId;

	public static void SetAppKey(string key) { AppKey = key; }
	public static void SetTargetUrl(string url) { TargetUrl = url; }
	public static void SetQQAppIdAndAppKey(string id, string key) { QQAppId = id; QQAppKey = key; }
	public static void SetWechatAppId(string id) { WechatAppId = id; }

	/// <summary>Shares to the first platform: 200 when the image exists, else 404 with a message.</summary>
	public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
	{
		if (File.Exists(imagePath))
			callback(platforms[0], 200, string.Empty);
		else
			callback(platforms[0], 404, "image not found: " + imagePath);
	}
}
