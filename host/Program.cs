// The engine's part for the game's scripts, with the stand-in in stubs/UnityEngine: it builds each
// scene in code, runs frames at a fixed step and turns commands on standard input into clicks, keys
// and trigger entries. Nothing is rendered; a printed frame lists what the GUI calls drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	private const double Step = 1.0 / 30;
	// The build list: a scene's index is its place here.
	private static readonly string[] Levels = { "menu", "level0", "level1", "level_0_5_rainy", "level2_circle", "level3" };

	private static TextWriter output;
	private static List<MonoBehaviour> scripts;
	private static GUIscript2 gui;
	private static EndTimer2 finish;
	private static timer start;
	// Scaled time since the start, kept as a double as Unity does and handed on as a float.
	private static double now;

	public static void Main(string[] args)
	{
		string[] size = (args.Length > 0 ? args[0] : "800x480").Split('x');
		Run(Console.In, Console.Out, int.Parse(size[0]), int.Parse(size[1]), "playerprefs.txt");
	}

	/// <summary>
	/// Plays from the menu, one command a line, until quit, Application.Quit or the end of input.
	/// With no prefs file the PlayerPrefs stay in memory.
	/// </summary>
	public static void Run(TextReader input, TextWriter output, int width, int height, string prefsFile)
	{
		Host.output = output;
		Debug.output = output;
		Screen.width = width;
		Screen.height = height;
		now = 0;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		PlayerPrefs.Open(prefsFile);
		Application.levels = Levels;
		Application.quitting = false;
		Load("menu");
		Frame(new Event(), KeyCode.None, true);
		string line;
		while (Application.quitting == false && (line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "show":
					Frame(new Event(), KeyCode.None, true);
					break;
				case "click":
					Click(argument);
					break;
				case "escape":
					Frame(new Event { type = EventType.KeyDown, keyCode = KeyCode.Escape }, KeyCode.Escape, true);
					break;
				case "wait":
					for (int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) / Step); frames > 0 && Application.quitting == false; frames--)
					{
						Frame(new Event(), KeyCode.None, false);
					}
					break;
				case "enter":
					Enter(argument);
					break;
				case "quit":
					return;
				default:
					output.WriteLine("commands: show, click NAME, escape, wait SECONDS, enter start, enter finish, quit");
					break;
			}
		}
	}

	private static void Click(string name)
	{
		Drawn button = GUI.drawn.FirstOrDefault(drawn => drawn.kind == "Button" && (drawn.text == name || drawn.text == "" && drawn.name == name));
		if (button == null)
		{
			output.WriteLine("no button " + name + " on the screen");
			return;
		}
		Vector2 centre = new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		Frame(new Event { type = EventType.MouseUp, mousePosition = centre }, KeyCode.None, true);
	}

	private static void Enter(string line)
	{
		if (start != null && line == "start")
		{
			start.OnTriggerEnter(new Collider());
		}
		else if (start != null && line == "finish")
		{
			finish.OnTriggerEnter(new Collider());
		}
		else
		{
			output.WriteLine("no " + line + " line here");
		}
	}

	private static void Load(string name)
	{
		Application.loadedLevelName = name;
		Application.levelToLoad = null;
		GUI.drawn.Clear();
		gui = Make<GUIscript2>();
		finish = Make<EndTimer2>();
		gui.scriptEndTimer = finish;
		scripts = new List<MonoBehaviour> { gui, finish };
		start = null;
		if (name != "menu")
		{
			start = Make<timer>();
			finish.script = gui;
			finish.script2 = start;
			// On level3 the joysticks wait for the warning to close.
			gui.LeftJoy = new GameObject { active = name != "level3" };
			gui.RightJoy = new GameObject { active = name != "level3" };
			scripts.Add(start);
		}
		Send("Start");
	}

	// A script whose public style and texture fields hold blank instances named after the field, as
	// Unity's serializer would give them.
	private static T Make<T>() where T : MonoBehaviour, new()
	{
		T script = new T();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GUIStyle))
			{
				field.SetValue(script, new GUIStyle { name = field.Name });
			}
			if (field.FieldType == typeof(Texture2D))
			{
				field.SetValue(script, new Texture2D { name = field.Name });
			}
		}
		return script;
	}

	private static void Send(string message)
	{
		foreach (MonoBehaviour script in scripts)
		{
			if (script.enabled)
			{
				script.GetType().GetMethod(message)?.Invoke(script, null);
			}
		}
	}

	private static void Frame(Event current, KeyCode keyUp, bool print)
	{
		now += Step * Time.timeScale;
		Time.deltaTime = (float)(Step * Time.timeScale);
		Time.time = (float)now;
		Input.keyUp = keyUp;
		Send("Update");
		Input.keyUp = KeyCode.None;
		Event.current = current;
		GUI.drawn.Clear();
		Send("OnGUI");
		if (print)
		{
			Print();
		}
		if (Application.levelToLoad != null)
		{
			Load(Application.levelToLoad);
		}
	}

	private static void Print()
	{
		string joysticks = gui.LeftJoy == null ? "" : gui.LeftJoy.active ? " joysticks on" : " joysticks off";
		output.WriteLine(FormattableString.Invariant($"[{Application.loadedLevelName}] timeScale {Time.timeScale} volume {AudioListener.volume}{joysticks}"));
		foreach (Drawn drawn in GUI.drawn)
		{
			string text = drawn.text == "" ? "" : "\"" + drawn.text.Replace("\n", "\\n") + "\" ";
			output.WriteLine(FormattableString.Invariant($"  {drawn.kind} {text}{drawn.name} at {drawn.rect.x:0},{drawn.rect.y:0} size {drawn.rect.width:0}x{drawn.rect.height:0} font {drawn.fontSize}"));
		}
	}
}
