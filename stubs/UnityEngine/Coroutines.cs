// Stand-in for Unity's coroutine yield types (engine stand-in: Coroutine, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil, AsyncOperation; the Engine's frame loop resumes them).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { None, Frame, Seconds, Realtime, EndOfFrame, Custom, Child, Async }

		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal bool Done;
		internal Wait WaitKind;
		internal int WaitFrame;
		internal double WaitUntilTime;
		internal object WaitOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime { get; set; }
		double until = -1;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				// This wait runs on the Engine's simulated unscaled clock, which moves by
				// FrameStep each frame, not on real elapsed time as in Unity.
				if (until < 0) until = Time.unscaledTimeD + waitTime;
				if (Time.unscaledTimeD + 1e-5 < until) return true;
				until = -1;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	// A scene load started by SceneManager.LoadSceneAsync; the Engine loads the scene on the first
	// frame at which allowSceneActivation is true.
	public class AsyncOperation : YieldInstruction
	{
		internal string SceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;
		internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
	}
}
