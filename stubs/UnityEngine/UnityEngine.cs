// A stand-in for the Unity engine: only the UnityEngine members that the game's scripts call, and
// the few that the host program (host/) sets to drive them. Nothing is rendered; GUI calls record
// what they would draw.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape
	}

	public enum EventType
	{
		Repaint,
		MouseUp,
		KeyDown,
		Used
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public class Texture2D
	{
		public string name;
	}

	public class Collider
	{
	}

	public class GameObject
	{
		public bool active = true;

		public void SetActiveRecursively(bool state)
		{
			active = state;
		}
	}

	public class MonoBehaviour
	{
		public bool enabled = true;

		// Runs the routine through at once; a scene load it asks for still waits for the frame's end.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	// Handed back by LoadLevelAsync; the host loads the scene at the end of the frame that asked.
	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static string loadedLevelName;
		// Set by the host: the build list, and what the frame asked for, acted on at its end.
		public static string[] levels;
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			levelToLoad = levels[index];
			return new AsyncOperation();
		}

		public static void Quit()
		{
			quitting = true;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		// Set by the host for the frame in which the key is released.
		public static KeyCode keyUp;

		public static bool GetKeyUp(KeyCode key)
		{
			return key == keyUp;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static TextWriter output = System.Console.Out;

		public static void Log(object message)
		{
			output.WriteLine(message);
		}
	}

	/// <summary>
	/// Keys live in memory, and in the file named by Open when there is one: it is read at first
	/// use and written at each change, one "key TAB value" line a key.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string path;
		private static Dictionary<string, string> keys;

		public static void Open(string file)
		{
			path = file;
			keys = null;
		}

		private static Dictionary<string, string> Keys()
		{
			if (keys == null)
			{
				keys = new Dictionary<string, string>();
				if (path != null && File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						string[] pair = line.Split('\t', 2);
						keys[pair[0]] = pair[1];
					}
				}
			}
			return keys;
		}

		private static void Save()
		{
			if (path != null)
			{
				File.WriteAllLines(path, keys.Select(pair => pair.Key + "\t" + pair.Value));
			}
		}

		public static bool HasKey(string key)
		{
			return Keys().ContainsKey(key);
		}

		public static float GetFloat(string key)
		{
			float value;
			float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static string GetString(string key)
		{
			string value;
			return Keys().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Keys()[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Keys().Remove(key))
			{
				Save();
			}
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 contentOffset;
	}

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;

		public void Use()
		{
			type = EventType.Used;
		}
	}

	// One thing a GUI call drew: its kind, text, style or texture name, rect on the screen, font size.
	public class Drawn
	{
		public string kind;
		public string text;
		public string name;
		public Rect rect;
		public int fontSize;
	}

	public static class GUI
	{
		public static List<Drawn> drawn = new List<Drawn>();

		internal static Rect Draw(string kind, Rect position, string text, string name, int fontSize)
		{
			Rect area = GUILayout.area;
			Rect rect = new Rect(area.x + position.x, area.y + position.y, position.width, position.height);
			drawn.Add(new Drawn { kind = kind, text = text, name = name, rect = rect, fontSize = fontSize });
			return rect;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label", position, text, style.name, style.fontSize);
		}

		// True for a click inside the button, which then uses the event so no later button sees it.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect rect = Draw("Button", position, text, style.name, style.fontSize);
			if (Event.current.type != EventType.MouseUp || rect.Contains(Event.current.mousePosition) == false)
			{
				return false;
			}
			Event.current.Use();
			return true;
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Draw("Texture", position, "", image.name, 0);
		}
	}

	// Areas offset the GUI calls inside them; the layout groups place nothing, since the scripts
	// give every rect themselves.
	public static class GUILayout
	{
		private static Stack<Rect> areas = new Stack<Rect>();

		internal static Rect area
		{
			get { return areas.Count == 0 ? new Rect() : areas.Peek(); }
		}

		public static void BeginArea(Rect screenRect)
		{
			BeginArea(screenRect, "", null);
		}

		public static void BeginArea(Rect screenRect, string text)
		{
			BeginArea(screenRect, text, null);
		}

		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
			BeginArea(screenRect, "", style);
		}

		public static void BeginArea(Rect screenRect, string text, GUIStyle style)
		{
			if (text != "")
			{
				GUI.Draw("Area", screenRect, text, style.name, style.fontSize);
			}
			areas.Push(screenRect);
		}

		public static void EndArea()
		{
			areas.Pop();
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical()
		{
		}

		public static void EndVertical()
		{
		}
	}
}
