// Stand-in for the Unity engine (not the engine's code): values, time, input, screen, application,
// preferences, GUI, downloads and the phone, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Screen, Application and the phone here hold set values or record calls in Player instead of
	/// acting on a device, and images are never decoded.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot arguments are ignored, so the sprite always spans the whole texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { Escape }
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Player.keysDown.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Setting orientation leaves these at 1080 by 1920, where the engine swaps width and
		/// height for landscape on a device.
		/// </summary>
		public static int width = 1080, height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		public static void Quit()
		{
			// The request is only recorded in Player.QuitAsked and logged; the engine would close
			// the app.
			Player.QuitAsked = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			// The URL is only recorded and logged, and nothing is opened, unlike the engine.
			Player.Opened.Add(url);
			Debug.Log("Application.OpenURL " + url);
		}
	}

	/// <summary>Kept in memory for the run; missing keys read as 0 and "".</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	}

	/// <summary>Records what is drawn; a button is pressed in the frame after the host pressed it.</summary>
	public static class GUILayout
	{
		public static void Label(string text) { Player.Drawn.Add("label: " + text); }

		public static bool Button(string text)
		{
			Player.Drawn.Add("button: " + text);
			return Player.buttonsDown.Contains(text);
		}

		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// Fetches http:// and file:// URLs. The fetch finishes in the constructor, so a coroutine that
	/// yields it goes on in the next frame.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient();
		byte[] data = new byte[0];
		public string error;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) data = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					HttpResponseMessage response = client.GetAsync(url).Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else data = response.Content.ReadAsByteArrayAsync().Result;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public string text { get { return Encoding.UTF8.GetString(data); } }

		/// <summary>Sizes the texture from the PNG header (width and height at bytes 16 and 20).</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			// Pixels are never loaded, and data under 24 bytes or in another format leaves the
			// texture unchanged, where the engine decodes PNG and JPG images.
			if (data.Length < 24) return;
			texture.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			texture.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
		}
	}

	/// <summary>Stand-in for the phone: only the chain that asks whether an app is installed.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { }

		public T Call<T>(string methodName, params object[] args)
		{
			// For every other call the result is a new AndroidJavaObject cast to T, so a T such as
			// string or int throws InvalidCastException here, where the engine returns the Java
			// method's value.
			if (methodName == "getLaunchIntentForPackage" && !Player.installed.Contains((string)args[0])) return default(T);
			return (T)(object)new AndroidJavaObject(methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
	}
}
