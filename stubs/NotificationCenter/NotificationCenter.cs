// Stand-in for the NotificationCenter script: observers register for a notification name, and posting it calls the
// parameterless method of that name on the observer's object.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class NotificationCenter
{
	static NotificationCenter defaultCenter;

	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); }
	}

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
			observers[name] = list = new List<Component>();
		if (!list.Contains(observer))
			list.Add(observer);
	}

	// Destroyed observers are dropped; every behaviour on a live observer's object that has the method is called.
	public void PostNotification(Component aSender, string aName)
	{
		List<Component> list;
		if (!observers.TryGetValue(aName, out list))
			return;
		list.RemoveAll(o => o == null);
		foreach (Component observer in list.ToArray())
			foreach (MonoBehaviour b in observer.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = b.GetType().GetMethod(aName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
				if (m != null)
					m.Invoke(b, null);
			}
	}
}
