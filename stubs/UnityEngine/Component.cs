// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine stand-in: lookups forwarded to the GameObject; coroutines, Invoke and messages run by the Engine's frame loop).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject => gameObjectValue;
		public Transform transform => gameObjectValue?.transform;
		public override string name { get => gameObjectValue != null ? gameObjectValue.name : base.name; set { if (gameObjectValue != null) gameObjectValue.name = value; else base.name = value; } }
		public string tag { get => gameObjectValue.tag; set => gameObjectValue.tag = value; }
		public bool CompareTag(string t) => gameObjectValue.tag == t;

		public T GetComponent<T>() => gameObjectValue.GetComponent<T>();
		public T[] GetComponents<T>() => gameObjectValue.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObjectValue.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObjectValue.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectValue.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObjectValue.GetComponentInParent<T>();
		public void BroadcastMessage(string methodName) => gameObjectValue.BroadcastMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb) Engine.Refresh(mb);
			}
		}
		public bool isActiveAndEnabled => enabledValue && gameObjectValue != null && gameObjectValue.IsLive;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (gameObjectValue == null || !gameObjectValue.IsLive || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		// ---- invoke by name ----
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
	}
}
