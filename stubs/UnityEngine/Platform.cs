// Stand-in for the Unity engine's platform services: Application, Screen, Input, Debug, Random and
// PlayerPrefs. What would reach the device's screen is printed instead.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Application
	{
		// Settable in this stand-in, so that a run can play the Android build.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;

		public static int targetFrameRate { get; set; }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Engine.HasQuit = true;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 640;

		public static int height { get; private set; } = 1136;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keyDown == key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return _random.Next(minInclusive, maxExclusive);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			return _ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_ints[key] = value;
		}

		public static void DeleteAll()
		{
			_ints.Clear();
		}
	}
}
