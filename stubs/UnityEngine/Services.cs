// Stand-in for the Unity engine (UnityEngine): time, log, input, level loading, saved preferences, the
// achievements service and the Android bridge. Not the engine and no device: what would leave the
// game is recorded on EngineHost for a run to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Logs.Add(message.ToString()); }
		public static void LogError(object message) { EngineHost.Logs.Add(message.ToString()); }
	}

	public struct Touch
	{
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; internal set; }
		internal static bool mouseHeld;

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Scenes are not written: the name is kept and, at the end of the frame, the scene is
		// cleared but for the objects kept with DontDestroyOnLoad.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			EngineHost.levelToLoad = name;
		}
	}

	// Kept for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) ? (string)v : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
	}

	// The achievements service is not rebuilt: each report is recorded and acknowledged.
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			EngineHost.Achievements.Add(new KeyValuePair<string, double>(achievementID, progress));
			callback(true);
		}
	}

	// The device is not rebuilt: each static call is recorded as "class.method" with its arguments.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

		public void CallStatic(string methodName, params object[] args)
		{
			EngineHost.JavaCalls.Add(new KeyValuePair<string, object[]>(className + "." + methodName, args));
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			EngineHost.JavaCalls.Add(new KeyValuePair<string, object[]>("AndroidJNI.AttachCurrentThread", new object[0]));
			return 0;
		}
	}
}
