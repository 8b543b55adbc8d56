/*
 * Lists heroes for a selection popup and routes its buttons to closing or to the hire panel.
 * heroesInit and trainKnightsInit follow the same order: reset the page, have pageController fill
 * its slots, hide the hero detail, then read pageController.itemsCount to decide whether the
 * empty-knight panel shows. Closing clears SDGameManager's isSelectKnight flag before fading the
 * popup out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class SDHeroesSelect : MonoBehaviour {
	public SDPageController pageController;
	public int index;
	public int currentPageIndex = 0;
	public SDHeroSelect heroSelectPanel;
	public RTDispatchPanel dispatchPanel;
	public RTHirePanel hirePanel;
	public RTBagPanel bagPanel;
	public RTTrainPanel trainPanel;
	public RTStarUpPanel starUpPanel;
	public ScrollRect scrollRect;
	public Transform heroDetail;
	public Transform emptyKnightPanel;

	void Start () {
	}

	/// <summary>
	/// Fills the slots through ItemsInit, which picks a hero list by SDGameManager's
	/// knightSelectType. The empty panel shows only when that fill found zero heroes.
	/// </summary>
	public void heroesInit () {
		pageController.pageIndex = 0;
		pageController.ItemsInit(SDConstants.ItemsType.Hero);
		showEmptyHeroDetail ();
		if(pageController.itemsCount == 0){
			emptyKnightPanel.gameObject.SetActive(true);
		}else{
			emptyKnightPanel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// arrs holds hash codes to leave out, along with trainKnightHashcode itself.
	/// </summary>
	public void trainKnightsInit (List<int> arrs, int trainKnightHashcode) {
		pageController.pageIndex = 0;
		pageController.TrainItemsInit(arrs,trainKnightHashcode);
		showEmptyHeroDetail ();
		if(pageController.itemsCount == 0){
			emptyKnightPanel.gameObject.SetActive(true);
		}else{
			emptyKnightPanel.gameObject.SetActive(false);
		}
	}

	public void resetScollViewPosition () {
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped () {
		SDGameManager.Instance.isSelectKnight = false;
		UIEffectManager.Instance.hideAnimFadeOut (transform);
	}

	public void showEmptyHeroDetail(){
		heroDetail.gameObject.SetActive (false);
	}

	/// <summary>
	/// Fades this popup out and the hire panel in, so the hire panel replaces the popup.
	/// </summary>
	public void gotoHireBtnTapped () {
		closeBtnTapped ();
		hireBtnTapped ();
	}

	public void hireBtnTapped () {
		UIEffectManager.Instance.showAnimFadeIn(hirePanel.transform);
		hirePanel.initHirePanel ();
	}
}
