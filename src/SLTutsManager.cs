using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

/// <summary>
/// The guided tutorials, each a list of steps that SLPopoutIntro.StartTut walks through.
/// </summary>
public class SLTutsManager : MonoBehaviour
{
	/// <summary>
	/// One step: the hint text, the object it points at, and what runs when the step is done.
	/// </summary>
	[Serializable]
	public class SLTutEvent
	{
		public string content;
		public Transform positionTransform;
		public UnityEvent endingTriggerEvent = new UnityEvent();
	}

	[Serializable]
	public class SLTut
	{
		public List<SLTutEvent> events = new List<SLTutEvent>();
	}

	public SLTut tut_hire_part1 = new SLTut();
	public SLTut tut_hire_part2 = new SLTut();
	public SLTut tut_hire_part3 = new SLTut();
	public SLTut tut_start_game = new SLTut();
	public SLTut tut_deco_part1 = new SLTut();
	public SLTut tut_deco_part2 = new SLTut();
	public SLTut tut_target = new SLTut();
	public SLTut tut_reborn = new SLTut();
	public SLTut tut_forge = new SLTut();
	public SLTut tut_jobs = new SLTut();
	public SLTut tut_relic_store = new SLTut();
}
