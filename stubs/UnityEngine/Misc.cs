// Stand-in for Unity's smaller engine types (engine stand-in: Debug to the console, Application/Screen values, attributes, renderers, canvas, audio and particle components that hold their values; nothing is drawn or heard).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Messages go to standard output and standard error here, not to Unity's log and Console
		/// window.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30,
		Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41
	}

	public static class Application
	{
		static string savePath;

		// GAME_DATA_DIR if set, else ~/.local/share/knight-rpg/ (created on first use).
		public static string persistentDataPath
		{
			get
			{
				if (savePath == null || Environment.GetEnvironmentVariable("GAME_DATA_DIR") != null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir))
						dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "knight-rpg");
					Directory.CreateDirectory(dir);
					savePath = dir;
				}
				return savePath;
			}
		}

		// From the UI culture: zh-Hant/TW/HK/MO is ChineseTraditional, other zh ChineseSimplified; English otherwise unknown.
		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = System.Globalization.CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "zh":
						string n = c.Name;
						return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					default: return SystemLanguage.English;
				}
			}
		}
		/// <summary>
		/// Always true in this stub; Unity gives false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static bool isQuitting { get; private set; }

		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		/// <summary>
		/// Only sets the flag and logs here; in a Unity player this call ends the application.
		/// </summary>
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevel(string name) => Engine.LoadScene(name);
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size in this stub, where Unity reports the current screen or window size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }

	// AddComponent adds the required component types first when the object lacks them.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	// ---- components that hold their values ----
	public class Renderer : Component
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct UIVertex
	{
		public Vector3 position;
	}

	public sealed class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Clear do nothing here, unlike Unity, which starts and clears the particles.
		/// </summary>
		public void Play() { }
		public void Clear() { }
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool ignoreListenerVolume { get; set; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	// Legacy Animation: the game only holds references to it.
	public sealed class Animation : Behaviour
	{
	}
}
