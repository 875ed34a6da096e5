// Stand-in for the Unity engine's global services (Time, Screen, Input, PlayerPrefs,
// QualitySettings, Cursor, Application, Debug, Gizmos). Unity is not on this machine. These are
// plain state: the host sets the screen and the input, the scripts read them back; OpenURL, Quit
// and Debug.Log are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float timeSinceLevelLoad;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		internal static void Reset()
		{
			time = 0;
			timeSinceLevelLoad = 0;
			deltaTime = 0.02f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum KeyCode { Return = 13, Mouse0 = 323, JoystickButton0 = 330, JoystickButton1 = 331 }

	/// <summary>
	/// The host presses and releases buttons and keys, sets axes, the mouse and the joysticks;
	/// GetButtonDown/Up and GetKeyDown are true only in the first frame after the change.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<KeyCode> keys_held = new HashSet<KeyCode>(), keys_down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];

		public static Vector3 mousePosition;

		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keys_down.Contains(key);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static bool anyKeyDown => down.Count > 0 || keys_down.Count > 0;
		public static string[] GetJoystickNames() => (string[])joysticks.Clone();

		public static void SetButton(string name, bool pressed)
		{
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys_held.Add(key)) keys_down.Add(key);
			if (!pressed) keys_held.Remove(key);
		}

		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetJoysticks(params string[] names) => joysticks = names;

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			keys_down.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			keys_held.Clear();
			axes.Clear();
			EndFrame();
			joysticks = new string[0];
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}
	}

	/// <summary>
	/// Kept in memory for the process; Engine.Reset empties it. The host keeps them between runs
	/// in a file, as Unity keeps them on disk: one "key, int or float, value" a line, tab separated.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void ReadFrom(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f[1] == "int") values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
				else values[f[0]] = float.Parse(f[2], CultureInfo.InvariantCulture);
			}
		}

		public static void WriteTo(string path)
			=> File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class QualitySettings
	{
		internal static int level;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool apply_expensive_changes) => level = index;
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		public static bool quit_requested;

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

		public static void Quit()
		{
			quit_requested = true;
			Console.WriteLine("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// Editor-only drawing: nothing is drawn here.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
