// Stand-in for DragonBones' animation player (Animation, AnimationState): plays an animation by name on the frame loop
// (Engine.Tick); each play of an animation lasts Animation.Length seconds, and it stops after its play times (0 = loops).
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
	public class Animation
	{
		// The length of one play of any animation; the real lengths are in the missing armature data.
		public static float Length = 1f;

		static readonly List<Animation> playing = new List<Animation>();

		readonly UnityArmatureComponent owner;

		public float timeScale = 1f;

		public Animation(UnityArmatureComponent owner) { this.owner = owner; }

		public AnimationState lastAnimationState { get; private set; }

		public string lastAnimationName
		{
			get { return lastAnimationState != null ? lastAnimationState.name : null; }
		}

		// playTimes: 0 loops, n plays n times, -1 uses the animation's own setting (once here).
		public AnimationState Play(string animationName = null, int playTimes = -1)
		{
			if (animationName == null)
				animationName = lastAnimationName;
			lastAnimationState = new AnimationState(animationName, playTimes < 0 ? 1 : playTimes);
			playing.Remove(this);
			playing.Add(this);
			Engine.Tick -= UpdateAll;
			Engine.Tick += UpdateAll;
			return lastAnimationState;
		}

		// Shows the animation stopped at that point of one play (0..1).
		public AnimationState GotoAndStopByProgress(string animationName, float progress = 0f)
		{
			playing.Remove(this);
			lastAnimationState = new AnimationState(animationName, 1);
			lastAnimationState.currentTime = progress * Length;
			return lastAnimationState;
		}

		static void UpdateAll()
		{
			foreach (Animation a in playing.ToArray())
			{
				if (a.owner == null || !a.owner.gameObject.activeInHierarchy)
				{
					if (a.owner == null)
						playing.Remove(a);
					continue;
				}
				AnimationState s = a.lastAnimationState;
				s.currentTime += Time.deltaTime * a.timeScale;
				if (s.playTimes > 0 && s.currentTime >= Length * s.playTimes)
				{
					s.currentTime = Length * s.playTimes;
					playing.Remove(a);
				}
			}
		}
	}

	public class AnimationState
	{
		public AnimationState(string name, int playTimes)
		{
			this.name = name;
			this.playTimes = playTimes;
		}

		public string name { get; private set; }

		public int playTimes { get; private set; }

		public float currentTime;

		public bool resetToPose = true;
	}
}
