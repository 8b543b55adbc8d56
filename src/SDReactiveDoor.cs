using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rebirth door on the home scene. It opens once level 100 is passed (or when the rebirth
/// tutorial turns it on) and leads to RTRelicSelect; after a rebirth the pass level is back to 1
/// and the door closes again.
/// </summary>
public class SDReactiveDoor : MonoBehaviour {
	public bool isDoorActive;
	public Transform doorOpenImg;
	public Transform doorClosedImg;
	public Transform relicSelectPanel;

	// Pass level that opens the door, the same as the rebirth tutorial's.
	private int activePassLevel = 100;

	void Start () {
		initReactiveDoor ();
	}

	public void initReactiveDoor () {
		isDoorActive = SDDataManager.Instance.GetMaxPassLevel () >= activePassLevel;
		refreshDoorState ();
	}

	public void refreshDoorState () {
		doorOpenImg.gameObject.SetActive (isDoorActive);
		doorClosedImg.gameObject.SetActive (!isDoorActive);
	}

	public void doorBtnTapped () {
		if (!isDoorActive) {
			SLPopoutController.CreatePopoutMessage (string.Format (SDGameManager.T ("PassLevelMsg"), activePassLevel), 901);
			return;
		}
		relicSelectPanel.localScale = Vector3.one;
		UIEffectManager.Instance.showAnimFadeIn (relicSelectPanel);
		relicSelectPanel.GetComponent<RTRelicSelect> ().initRelicSelectPanel ();
	}
}
