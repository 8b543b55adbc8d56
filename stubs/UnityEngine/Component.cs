// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine stand-in: lookups forwarded to the GameObject; coroutines, Invoke and messages run by the Engine's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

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
		public Component GetComponent(Type type) => gameObjectValue.GetComponent(type);
		public Component GetComponent(string type) => gameObjectValue.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => gameObjectValue.TryGetComponent(out component);
		public T[] GetComponents<T>() => gameObjectValue.GetComponents<T>();
		public Component[] GetComponents(Type type) => gameObjectValue.GetComponents(type);
		public void GetComponents<T>(List<T> results) => gameObjectValue.GetComponents(results);
		public T GetComponentInChildren<T>() => gameObjectValue.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => gameObjectValue.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => gameObjectValue.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => gameObjectValue.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectValue.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObjectValue.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => gameObjectValue.GetComponentInParent<T>();
		public T GetComponentInParent<T>(bool includeInactive) => gameObjectValue.GetComponentInParent<T>(includeInactive);
		public Component GetComponentInParent(Type type) => gameObjectValue.GetComponentInParent(type);
		public T[] GetComponentsInParent<T>() => gameObjectValue.GetComponentsInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive) => gameObjectValue.GetComponentsInParent<T>(includeInactive);

		public void SendMessage(string methodName) => gameObjectValue.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObjectValue.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObjectValue.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObjectValue.SendMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName) => gameObjectValue.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => gameObjectValue.SendMessageUpwards(methodName, value);
		public void BroadcastMessage(string methodName) => gameObjectValue.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => gameObjectValue.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObjectValue.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => gameObjectValue.BroadcastMessage(methodName, parameter, options);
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

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (gameObjectValue == null || !gameObjectValue.IsLive || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallByName(this, methodName, value, out bool found) as IEnumerator;
			if (!found || routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			if (!gameObjectValue.IsLive) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Root == routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.MethodName == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		// ---- invoke by name ----
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking() => Engine.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
	}
}
