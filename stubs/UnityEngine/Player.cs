// A stand-in for the Unity engine: time, input, logging, levels and the device (Android activity,
// billing and vibration) as the Unity player offers them.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
	}

	public enum KeyCode { A, D, LeftArrow, RightArrow }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.pointer; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.held && !Engine.heldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Engine.held && Engine.heldBefore; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.held; }
		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.Logs.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The folder named by GAME_DATA_PATH, else save/ under the current directory.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Loaded at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		// There is no browser.
		public static void OpenURL(string url)
		{
			Engine.OpenedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}

	// The device's vibrator: counts the calls.
	public static class iPhoneUtils
	{
		public static void Vibrate() { Engine.Vibrations++; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		// The player class hands out the current activity.
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("currentActivity");
			throw new InvalidOperationException("No Java field " + className + "." + fieldName);
		}
	}

	// The Android activity: a call is recorded and does nothing else. As the billing side it buys
	// nothing: purchaseTest never calls the game back, so the player stays unpaid.
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Engine.AndroidCalls.Add(methodName + "(" + string.Join(", ", args) + ")");
			Console.WriteLine("Android call: " + methodName);
		}
	}
}
