// The player's part of what the Unity player does: scenes and prefabs registered, the first scene
// loaded, frames run, and typed commands turned into button presses, touches and key presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public const string FirstScene = "Open";

	// Registers every scene and prefab, then loads the first scene and runs one frame.
	public static void Start()
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(FirstScene);
		Engine.Frame();
	}

	// The player leaves the game (quit or the end of input).
	public static void Quit()
	{
		Engine.Quit();
	}

	// Runs one typed command; false when the player should quit (the command, or the game by Application.Quit).
	// It runs as a task of an inline scheduler, so the game's ContinueWith on a cloud answer (the local
	// LeanCloud store) runs at once on this thread, before the command's frame, not on the thread pool.
	public static bool Command(string line, TextWriter output)
	{
		return Task.Factory.StartNew(() => Run(line, output), CancellationToken.None, TaskCreationOptions.None, inline).Result;
	}

	static readonly Inline inline = new Inline();

	class Inline : TaskScheduler
	{
		protected override void QueueTask(Task task) { TryExecuteTask(task); }
		protected override bool TryExecuteTaskInline(Task task, bool queued) { return TryExecuteTask(task); }
		protected override IEnumerable<Task> GetScheduledTasks() { return new Task[0]; }
	}

	static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string verb = words[0].ToLowerInvariant();
		string rest = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (verb)
			{
				case "quit": return false;
				case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return !Application.isQuitting;
				case "screen": Screen(output); return true;
				case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "click": Engine.TouchAt(Require(rest).transform.position); break;
				case "type": Type(rest); break;
				case "tap": Tap(rest); break;
				default: output.WriteLine("unknown command: " + verb); return true;
			}
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		Engine.Frame();
		return !Application.isQuitting;
	}

	static void Tap(string rest)
	{
		string[] parts = rest.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = Require(parts[0]);
		if (parts.Length == 1)
		{
			Button button = target.GetComponent<Button>();
			if (button == null) throw new InvalidOperationException(parts[0] + " has no Button");
			if (!button.enabled) throw new InvalidOperationException(parts[0] + " is not enabled");
			if (!button.interactable) throw new InvalidOperationException(parts[0] + " is not interactable");
			button.onClick.Invoke();
			return;
		}
		foreach (Component component in target.GetComponents<Component>())
		{
			if (component == null) continue;
			foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (method.Name != parts[1]) continue;
				ParameterInfo[] ps = method.GetParameters();
				if (ps.Length == 0 && parts.Length == 2) { method.Invoke(component, null); return; }
				if (ps.Length == 1 && parts.Length == 3) { method.Invoke(component, new object[] { Convert(parts[2], ps[0].ParameterType) }); return; }
			}
		}
		throw new InvalidOperationException(parts[0] + " has no public method " + parts[1]);
	}

	static object Convert(string text, System.Type type)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text, true);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Type(string rest)
	{
		string[] parts = rest.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		InputField field = Require(parts[0]).GetComponent<InputField>();
		if (field == null) throw new InvalidOperationException(parts[0] + " has no InputField");
		field.text = parts.Length > 1 ? parts[1] : "";
		if (field.textComponent != null) field.textComponent.text = field.text;
	}

	// The active object of that name, or of that path of names split by '/'; "#n" at the end takes the
	// n-th such object in the scene's order (the first when none is given).
	public static GameObject Find(string path)
	{
		int hash = path.LastIndexOf('#'), n;
		if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out n)) { hash = path.Length; n = 1; }
		string[] names = path.Substring(0, hash).Split('/');
		foreach (GameObject root in Engine.SceneRoots.ToList())
		{
			GameObject found = Find(root.transform, names, ref n);
			if (found != null) return found;
		}
		return null;
	}

	static GameObject Find(Transform t, string[] names, ref int n)
	{
		if (t == null || !t.gameObject.activeInHierarchy) return null;
		if (t.name == names[names.Length - 1] && Matches(t.parent, names, names.Length - 2) && --n == 0) return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject found = Find(t.GetChild(i), names, ref n);
			if (found != null) return found;
		}
		return null;
	}

	static bool Matches(Transform parent, string[] names, int index)
	{
		if (index < 0) return true;
		for (Transform p = parent; p != null; p = p.parent)
		{
			if (p.name == names[index]) return Matches(p.parent, names, index - 1);
		}
		return false;
	}

	static GameObject Require(string path)
	{
		GameObject found = Find(path);
		if (found == null) throw new InvalidOperationException("no active object " + path);
		return found;
	}

	// Prints the active objects of the scene, indented, with their texts.
	public static void Screen(TextWriter output)
	{
		output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		foreach (GameObject root in Engine.SceneRoots.ToList()) Print(root.transform, 1, output);
	}

	static void Print(Transform t, int depth, TextWriter output)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string line = new string(' ', depth * 2) + t.name;
		Text text = t.GetComponent<Text>();
		if (text != null && !string.IsNullOrEmpty(text.text)) line += ": " + text.text.Replace("\n", " ");
		InputField input = t.GetComponent<InputField>();
		if (input != null) line += " [input: " + input.text + "]";
		output.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, output);
	}
}
