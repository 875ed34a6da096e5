// The host program: it does Unity's part for the game's scripts. It builds the scenes (Scenes.cs),
// runs the engine stand-in's frame loop and takes the user's input, one command a line on standard
// input:
//   frames N [S]                run N frames of S seconds (0.02 by default; a longer frame runs
//                               several fixed steps of 0.02 s, as on a slow machine)
//   press B / release B         hold or let go of input button B ("Fire1", "Cancel", ...)
//   tap B                       press B for one frame, then release it for one frame
//   key K                       key K (Return, Escape, ...) down for one frame
//   axis A V                    set input axis A ("Mouse X", ...) to V
//   mouse X Y                   move the mouse to screen position X, Y
//   joysticks [NAME...]         the joysticks plugged in (none when no name is given)
//   screen W H                  the screen size in pixels
//   click OBJECT COMPONENT METHOD [ARG]   a UI click: the button's method is called (not when it
//                               is a button's On Click and that button is inactive or not interactable)
//   navigate up|down|left|right a pad's move: the selection follows the selected control's link
//   submit                      a pad's submit: the selected button's On Click, if interactable
//   slide OBJECT VALUE          drag a slider or scrollbar to VALUE
//   contact MESSAGE A B         the physics engine reports a contact between objects A and B:
//                               trigger-enter, trigger-stay, trigger-exit, collision-enter, collision-stay
//   move OBJECT X Y Z           the physics engine moves an object to X, Y, Z (a fall or a push)
//   show                        print what is shown: scene, cameras, canvases, boards, texts
//   get OBJECT COMPONENT MEMBER print a field or property of a component
//   set OBJECT COMPONENT MEMBER VALUE   set a script's field (bool, int, float, string; null clears
//                               an object field), as the inspector does while the game plays
//   prefs KEY...                print PlayerPrefs values
//   achievements                print the achievements stored with Steam
// Names with spaces go in double quotes; a line starting with # is a comment.
// When the environment setting PLAYERPREFS_FILE names a file, PlayerPrefs are read from it at the
// start and written to it at the end (Application.Quit or the end of the input), as Unity keeps them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		string prefs_file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		Start(prefs_file);
		string line;
		while ((line = Console.ReadLine()) != null && !Application.quit_requested)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try { Run(line); }
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException || e is NullReferenceException)
			{
				Console.WriteLine("cannot do that: " + e.Message);
			}
		}
		if (prefs_file != null) PlayerPrefs.WriteTo(prefs_file);
	}

	/// <summary>
	/// A launch: a new engine, the PlayerPrefs kept in prefs_file if there are any (a first launch
	/// without), and the Menu scene, which Unity loads first.
	/// </summary>
	public static void Start(string prefs_file = null)
	{
		Engine.Reset();
		if (prefs_file != null && System.IO.File.Exists(prefs_file)) PlayerPrefs.ReadFrom(prefs_file);
		Engine.scene_builder = Scenes.Build;
		Engine.LoadScene("Menu");
	}

	public static void Run(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0 || words[0].StartsWith("#")) return;
		string[] a = words.Skip(1).ToArray();
		switch (words[0])
		{
			case "frames":
				Time.deltaTime = a.Length > 1 ? Number(a[1]) : 0.02f;
				Engine.Frames(int.Parse(a[0]));
				Time.deltaTime = 0.02f;
				break;
			case "press": Input.SetButton(a[0], true); break;
			case "release": Input.SetButton(a[0], false); break;
			case "tap":
				Input.SetButton(a[0], true);
				Engine.Frame();
				Input.SetButton(a[0], false);
				Engine.Frame();
				break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), a[0]);
				Input.SetKey(key, true);
				Engine.Frame();
				Input.SetKey(key, false);
				break;
			case "axis": Input.SetAxis(a[0], Number(a[1])); break;
			case "mouse": Input.mousePosition = new Vector3(Number(a[0]), Number(a[1]), 0); break;
			case "joysticks": Input.SetJoysticks(a); break;
			case "screen": UnityEngine.Screen.width = int.Parse(a[0]); UnityEngine.Screen.height = int.Parse(a[1]); break;
			case "click": Click(a[0], a[1], a[2], a.Length > 3 ? a[3] : null); break;
			case "navigate": Navigate(a[0]); break;
			case "submit": Submit(); break;
			case "slide": Slide(a[0], Number(a[1])); break;
			case "contact": Engine.Contact(Message(a[0]), Find(a[1]), Find(a[2])); break;
			case "move": Find(a[0]).transform.position = new Vector3(Number(a[1]), Number(a[2]), Number(a[3])); break;
			case "show": Show(); break;
			case "get": Console.WriteLine(a[0] + "." + a[1] + "." + a[2] + " = " + Format(Member(a[0], a[1], a[2]))); break;
			case "set":
				Component script = ComponentOf(a[0], a[1]);
				FieldInfo field = script.GetType().GetField(a[2]) ?? throw new ArgumentException(a[1] + " has no field " + a[2]);
				field.SetValue(script, a[3] == "null" ? null : Convert.ChangeType(a[3], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "prefs":
				foreach (string k in a) Console.WriteLine(k + " = " + (PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k) != 0 || PlayerPrefs.GetFloat(k) == 0 ? PlayerPrefs.GetInt(k).ToString() : Format(PlayerPrefs.GetFloat(k)) : "(none)"));
				break;
			case "achievements":
				var got = new List<string>();
				for (int i = 1; i <= 21; i++)
				{
					Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_" + i, out bool done);
					if (done) got.Add(i.ToString());
				}
				Console.WriteLine("achievements: " + (got.Count == 0 ? "none" : string.Join(", ", got)));
				break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	static List<string> Split(string line)
	{
		var words = new List<string>();
		int i = 0;
		while (i < line.Length)
		{
			if (char.IsWhiteSpace(line[i])) { i++; continue; }
			int end;
			if (line[i] == '"')
			{
				end = line.IndexOf('"', i + 1);
				if (end < 0) end = line.Length;
				words.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
				continue;
			}
			end = i;
			while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
			words.Add(line.Substring(i, end - i));
			i = end;
		}
		return words;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static string Message(string kind)
	{
		string[] parts = kind.Split('-');
		return "On" + char.ToUpper(parts[0][0]) + parts[0].Substring(1) + char.ToUpper(parts[1][0]) + parts[1].Substring(1);
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

	static Component ComponentOf(string obj, string type)
		=> Find(obj).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type) ?? throw new ArgumentException(obj + " has no " + type);

	/// <summary>
	/// What the event system does for a click: the method wired on the button is called. Where the
	/// call is the On Click of buttons that are all inactive or not interactable, nothing is called.
	/// </summary>
	public static void Click(string obj, string type, string method, string arg = null)
	{
		Component target = ComponentOf(obj, type);
		List<GameObject> buttons = Scenes.on_click.Where(b => b.Value == (target, method, arg)).Select(b => b.Key).ToList();
		if (buttons.Count > 0 && !buttons.Any(Pressable)) Console.WriteLine(buttons[0].name + " is not interactable or not active: nothing is called");
		else Call(target, method, arg);
	}

	static bool Pressable(GameObject button) => button && button.activeInHierarchy && button.GetComponent<Button>().interactable;

	static void Call(Component target, string method, string arg)
	{
		MethodInfo m = target.GetType().GetMethod(method) ?? throw new ArgumentException(target.GetType().Name + " has no method " + method);
		object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		try { m.Invoke(target, args); }
		catch (TargetInvocationException e) { Engine.Report(target, method, e.InnerException); }
	}

	static GameObject Selected() => EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;

	/// <summary>
	/// The input module's move: the selection follows the selected control's link in that
	/// direction, to an active control; nothing where the link is empty or navigation is None.
	/// </summary>
	static void Navigate(string direction)
	{
		GameObject selected = Selected();
		Selectable from = selected ? selected.GetComponent<Selectable>() : null;
		if (!from || from.navigation.mode == Navigation.Mode.None) return;
		Navigation n = from.navigation;
		Selectable to = direction == "up" ? n.selectOnUp : direction == "down" ? n.selectOnDown : direction == "left" ? n.selectOnLeft
			: direction == "right" ? n.selectOnRight : throw new ArgumentException("no direction " + direction);
		if (to && to.gameObject.activeInHierarchy) EventSystem.current.SetSelectedGameObject(to.gameObject);
	}

	/// <summary>
	/// The input module's submit: the selected button is pressed, its On Click called if it is
	/// interactable.
	/// </summary>
	static void Submit()
	{
		GameObject selected = Selected();
		if (!selected || !Scenes.on_click.TryGetValue(selected, out var wired)) return;
		if (Pressable(selected)) Call(wired.script, wired.method, wired.arg);
		else Console.WriteLine(selected.name + " is not interactable: nothing is called");
	}

	/// <summary>
	/// Dragging a slider or scrollbar: its value changes, then its On Value Changed event runs.
	/// </summary>
	public static void Slide(string obj, float value)
	{
		GameObject go = Find(obj);
		if (go.GetComponent<Slider>() is Slider slider) slider.value = value;
		else go.GetComponent<Scrollbar>().value = value;
		if (Scenes.value_changed.TryGetValue(go, out Action changed))
		{
			try { changed(); }
			catch (Exception e) { Engine.Report(go, "OnValueChanged", e); }
		}
	}

	static object Member(string obj, string type, string name)
	{
		Component c = ComponentOf(obj, type);
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo f = c.GetType().GetField(name, any);
		if (f != null) return f.GetValue(f.IsStatic ? null : c);
		PropertyInfo p = c.GetType().GetProperty(name, any) ?? throw new ArgumentException(type + " has no member " + name);
		return p.GetValue(c);
	}

	static string Format(object value)
	{
		switch (value)
		{
			case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
			case Material m: return m.color.ToString();
			case UnityEngine.Object o: return o ? o.name : "null";
			case null: return "null";
			case System.Collections.IList list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
			case Navigation n: return n.mode + " left=" + Format(n.selectOnLeft) + " right=" + Format(n.selectOnRight) + " up=" + Format(n.selectOnUp) + " down=" + Format(n.selectOnDown);
			case ColorBlock b: return "highlighted " + b.highlightedColor;
			default: return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	static IEnumerable<T> All<T>() where T : Component => Engine.Objects.SelectMany(go => go.GetComponents<T>());

	/// <summary>
	/// On an enabled canvas and not on a board that is off screen.
	/// </summary>
	static bool Visible(Component c)
	{
		for (Transform t = c.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<UI_preview_manualcontrol>() is UI_preview_manualcontrol board && board && t != c.transform
				&& (board.preview_state <= 0f || board.preview_state >= 1f)) return false;
			if (t.GetComponent<Canvas>() is Canvas canvas && canvas) return canvas.enabled;
		}
		return true;
	}

	/// <summary>
	/// What the player sees: the scene, the cameras and canvases that draw, the animator states of
	/// the boards on those canvases, their texts and the selected button.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Console.WriteLine("cameras: " + string.Join(", ", All<Camera>().Where(c => c.enabled).Select(c => c.name)));
		Console.WriteLine("canvases: " + string.Join(", ", All<Canvas>().Where(c => c.enabled).Select(c => c.name)));
		Console.WriteLine("animators: " + string.Join(", ", All<Animator>().Where(a => a.enabled && Visible(a) && (a.GetComponent<UI_preview_manualcontrol>() || a.name == "Shadow" || a.name == "DeathMessage" || a.name == "WinMessage")).Select(a => a.name + "=" + a.current_state)));
		foreach (Text t in All<Text>().Where(t => t.enabled && t.text != "" && Visible(t) && !t.name.EndsWith("_Shadow") && !t.name.EndsWith("_shadow")))
			Console.WriteLine("  " + (t.name == "Text" ? t.transform.parent.name + "/" : "") + t.name + ": " + t.text);
		foreach (TextMesh t in All<TextMesh>().Where(t => t.text != "" && !t.name.EndsWith("Shadow") && !t.name.EndsWith("_shadow")))
			Console.WriteLine("  " + (t.name == "Text" ? t.transform.parent.name + "/" : "") + t.name + ": " + t.text);
		GameObject selected = Selected();
		if (selected) Console.WriteLine("selected: " + selected.name);
		Console.WriteLine("cursor: " + (Cursor.visible ? "visible" : "hidden") + ", " + Cursor.lockState);
	}
}
