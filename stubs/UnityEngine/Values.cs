// Stand-in for the Unity engine (not Unity): its value types and small services - vectors, colours,
// PlayerPrefs, Application (persistent folder, screenshots as a blank PNG) and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float this[int index]
		{
			get { return index == 0 ? x : y; }
			set { if (index == 0) x = value; else y = value; }
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float this[int index]
		{
			get { return index == 0 ? x : index == 1 ? y : z; }
			set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> sValues = new Dictionary<string, string>();
		public static void SetString(string key, string value) { sValues[key] = value; }
	}

	public static class Application
	{
		/// <summary>The program's own writable folder; the host may point it elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "cardgame-data");

		// The smallest valid PNG: one transparent pixel. There is no renderer, so every capture is blank.
		static readonly byte[] sBlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		public static void CaptureScreenshot(string fileName)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), sBlankPng);
		}
	}

	/// <summary>An HTTP GET that runs in the background; a coroutine that yields it waits until it is done.</summary>
	public class WWW
	{
		readonly Task<string> mTask;

		public WWW(string url)
		{
			mTask = new HttpClient().GetStringAsync(url);
		}

		public bool isDone { get { return mTask.IsCompleted; } }

		public string text
		{
			get { return mTask.IsCompletedSuccessfully ? mTask.Result : string.Empty; }
		}
	}
}
