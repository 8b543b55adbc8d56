/*
 * Acts as the hub screen whose buttons open the hire, decoration, council, knight management, bag
 * and training panels. Each handler logs a Umeng click event, restores the panel's scale to 1 so
 * the fade-in starts from full size, fades it in, and then calls that panel's own init methods. It
 * also refreshes red-dot badges, shows a random tutorial hint under set conditions, and reveals
 * the close button after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RTLeague : MonoBehaviour {
    public Transform hirePanel;
    public Transform knightManagePanel;
    public Transform decorationPanel;
    public Transform congressPanel;
    public Transform bagPanel;
    public Transform trainPanel;

    public CharacterModelController[] employerCM;
    public RTBasicRedDotController redDotController;
	public RTBasicRedDotController redDotAchieve;
	public RTBasicRedDotController redDotCongress;

	public Transform closeBtn;
	public SDHomeScene homeScene;

	public Transform HintParent;
	public Transform HintText1;
	public Transform HintText2;
	public Transform HintText3;

	// Use this for initialization
	void Start () {

    }

    /// <summary>
    /// Clears the main red dot and makes the achievement and council badges re-evaluate their own
    /// state.
    /// </summary>
    public void showEmployers()
    {
        redDotController.hideRedDot ();
		redDotAchieve.CheckRedDot ();
		redDotCongress.CheckRedDot ();
    }

	/// <summary>
	/// The hint stays hidden unless the "tut_deco" preference is 1, the dimension is 0 and the
	/// maximum passed level is at most 60.
	/// </summary>
	public void checkShowHint()
	{
		HintParent.gameObject.SetActive (false);
		if ((PlayerPrefs.GetInt ("tut_deco", 0) == 1) && (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0) && (PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel () <= 60)) {
			HintText1.gameObject.SetActive (true);
			HintText2.gameObject.SetActive (false);
			HintText3.gameObject.SetActive (false);

			// Random.Range with int arguments excludes the upper bound, so this roll is 0 to 99
			// and passes 40% of the time.
			if ( Random.Range(0, 100) < 40) {
				HintText1.gameObject.SetActive (false);
				HintText2.gameObject.SetActive (true);
				HintText3.gameObject.SetActive (false);
			}

			// This is an independent second roll that overrides the first. Hint 3 shows about 10%
			// of the time, hint 2 about 36% (40% × 90%) and hint 1 the remaining 54%.
			if (Random.Range (0, 100) < 10) {
				HintText1.gameObject.SetActive (false);
				HintText2.gameObject.SetActive (false);
				HintText3.gameObject.SetActive (true);
			}
			HintParent.gameObject.SetActive (true);
		}
	}

	public void showCloseBtn()
	{
		// StartCoroutine needs this GameObject to be active, and the coroutine stops if the object
		// is disabled before the delay ends.
		StartCoroutine (IEshowCloseBtn ());
	}

	public IEnumerator IEshowCloseBtn()
	{
		// WaitForSeconds uses scaled time, so the 0.5 s delay stretches or never ends if
		// Time.timeScale is changed or set to 0.
		yield return new WaitForSeconds (0.5f);
		closeBtn.gameObject.SetActive (true);
	}
    
    public void hireBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "Hire");

		// Resets the scale, presumably left at another value by an earlier close animation, before
		// fading the panel in.
		hirePanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (hirePanel);
        RTHirePanel hireP = hirePanel.GetComponent<RTHirePanel>();
        hireP.initHirePanel();
    }

    public void upgradeBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "Decoration");

		decorationPanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (decorationPanel);
        RTDecorationPanel decoP = decorationPanel.GetComponent<RTDecorationPanel>();
        decoP.initDecoration();
		// The scroll position is reset after initDecoration has rebuilt the content.
		decoP.resetScollViewPosition ();
    }

    public void congressBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "Coucil");

		congressPanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (congressPanel);
        RTCongressPanel congressP = congressPanel.GetComponent<RTCongressPanel>();
        congressP.initCongressPanel();
        // Runs after initCongressPanel, so the first-rebirth check sees the freshly initialised
        // panel.
        congressP.checkFirstTimeReborn();
    }

    public void knightBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "KnightsManage");
	
		knightManagePanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (knightManagePanel);
        RTKnightManagePanel knightManageP = knightManagePanel.GetComponent<RTKnightManagePanel>();
        knightManageP.knightsInit();
        knightManageP.resetScollViewPosition();
    }

    public void bagBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "Bag");

		bagPanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (bagPanel);
        RTBagPanel bagP = bagPanel.GetComponent<RTBagPanel>();
        // The bag is always opened on the Handheld tab. The type is assigned first so it is in
        // place when initBagPanel runs.
        bagP.itemType = SDConstants.BagItemsType.Handheld;
        bagP.resetScollViewPosition();
        bagP.initQuickSellBtn();
        bagP.initBagPanel();
    }

    public void targetBtnTapped()
    {
    }

    public void trainBtnTapped()
    {
		Umeng.Analytics.Event ("ClickEvent", "Train");

		trainPanel.localScale = new Vector3 (1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (trainPanel);
        RTTrainPanel trainP = trainPanel.GetComponent<RTTrainPanel>();
        trainP.initTrainPanel();
    }

    public void closeBtnTapped()
    {
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
    }
}
