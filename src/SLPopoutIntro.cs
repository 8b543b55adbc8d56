using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial popup. StartTut shows the first step's hint and points at its object; each tap
/// (IntroTapped, or the Button on this object) presses the pointed-at button, as the hole in the
/// tutorial mask lets the tap through, runs the step's ending event and moves on. After the last
/// step the popup hides.
/// </summary>
public class SLPopoutIntro : MonoBehaviour
{
	public Text content;
	public Transform pointer;

	SLTutsManager.SLTut currentTut;
	int currentIndex = 0;

	void Awake()
	{
		Button btn = GetComponent<Button>();
		if (btn != null)
		{
			btn.onClick.AddListener(IntroTapped);
		}
	}

	public void StartTut(SLTutsManager.SLTut tut)
	{
		if (tut == null || tut.events.Count == 0)
		{
			return;
		}
		currentTut = tut;
		gameObject.SetActive(true);
		showStep(0);
	}

	void showStep(int index)
	{
		currentIndex = index;
		SLTutsManager.SLTutEvent step = currentTut.events[index];
		content.text = SDGameManager.GetTranslation(step.content);
		if (step.positionTransform != null)
		{
			pointer.position = step.positionTransform.position;
		}
	}

	public void IntroTapped()
	{
		if (currentTut == null)
		{
			return;
		}
		SLTutsManager.SLTut tut = currentTut;
		SLTutsManager.SLTutEvent step = tut.events[currentIndex];
		if (step.positionTransform != null)
		{
			Button target = step.positionTransform.GetComponent<Button>();
			if (target != null)
			{
				target.onClick.Invoke();
			}
		}
		if (step.endingTriggerEvent != null)
		{
			step.endingTriggerEvent.Invoke();
		}
		// The step's actions may have started another tutorial; that one carries on.
		if (currentTut != tut)
		{
			return;
		}
		if (currentIndex + 1 < tut.events.Count)
		{
			showStep(currentIndex + 1);
		}
		else
		{
			currentTut = null;
			gameObject.SetActive(false);
		}
	}
}
