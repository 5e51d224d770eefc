// Stand-in for the Unity engine's runtime services: Application, AsyncOperation, Time, Input, Screen,
// Debug (to the console), GUI, PlayerPrefs (kept in a text file), LayerMask and the attributes and
// enums that the scripts name.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>The scene is built at the end of the frame; the operation is done after that.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Engine.LoadLater(levelName);
		}

		/// <summary>Sends OnApplicationQuit, then ends the player loop.</summary>
		public static void Quit()
		{
			Engine.Quit();
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
		Alpha1,
		Alpha2,
		R
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the pointer and keys; a press, a release or a key lasts one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = false;
			mouseUp = false;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1024; }
		}

		public static int height
		{
			get { return 768; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine("[log] " + message);
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine("[warning] " + message);
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine("[error] " + message);
		}
	}

	public static class GUI
	{
		/// <summary>Draws nothing: the stand-in's renderer is text.</summary>
		public static void Label(Rect position, string text)
		{
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Penguin", 8 } };

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	/// <summary>Kept as "key TAB value" lines in a text file in the working directory.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		/// <summary>The file; tests point it elsewhere.</summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('\t');
							values[parts[0]] = parts[1];
						}
					}
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class HideInInspector : System.Attribute
	{
	}

	public class ExecuteInEditMode : System.Attribute
	{
	}

	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type type)
		{
		}
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
