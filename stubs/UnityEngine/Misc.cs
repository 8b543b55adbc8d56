// Stand-in for Unity's smaller engine types (engine stand-in: Debug to the console, Application/Screen values, attributes, renderers, canvas, audio and particle components that hold their values; nothing is drawn or heard).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild => true;
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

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
		public static string temporaryCachePath => persistentDataPath;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string dataPath => AppContext.BaseDirectory;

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
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string version => "1.0";
		public static string unityVersion => "stand-in";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
		public static bool isQuitting { get; private set; }

		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevel(string name) => Engine.LoadScene(name);
		[Obsolete("use SceneManager.GetActiveScene().name")]
		public static string loadedLevelName => Engine.ActiveScene;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static float dpi => 320f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	// AddComponent adds the required component types first when the object lacks them.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	// ---- components that hold their values ----
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get => material; set => material = value; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float scaleFactor { get; set; } = 1f;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0, uv1;
		public static UIVertex simpleVert => new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) };
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped => !isPlaying && !isPaused;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Play(bool withChildren) => Play();
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Stop(bool withChildren) => Stop();
		public void Pause() { isPlaying = false; isPaused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	// Legacy Animation: plays by name; nothing moves, so a clip counts as playing until stopped.
	public sealed class Animation : Behaviour
	{
		string playing;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool isPlaying => playing != null;
		public bool Play() { playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) => Play(animation);
		public bool IsPlaying(string name) => playing == name;
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}
}
