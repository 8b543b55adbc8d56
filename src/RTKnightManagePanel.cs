/*
 * Drives the knight management panel, which lists the player's hired heroes through an
 * SDPageController, shows a hired/maximum counter and sizes the scroll content to fit. knightsInit
 * sets SDGameManager's knight-selection flags, and closeBtnTapped clears isSelectKnight again. The
 * two buttons for the hire and decoration panels open those panels from here.
 */
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;

public class RTKnightManagePanel : MonoBehaviour {

    public SDPageController pageController;
    public Transform heroDetail;
    public Transform itemUnlock;

    public Text knightNumText;
    public ScrollRect scrollRect;
    public RTHirePanel hirePanel;
    public RTDecorationPanel decorationPanel;
    public Text clickKnightHintText;

    /// <summary>
    /// Height in UI units of one row of the hero grid, which holds three knights per row.
    /// </summary>
    private int singleKnightHeight = 180;


    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Resets paging to the first page and reloads the hero items before sizing the list. Pass
    /// false to keep the current hero detail view open.
    /// </summary>
    public void knightsInit(bool showEmptyDetail = true)
    {
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.All;
        pageController.pageIndex = 0;
        pageController.ItemsInit (SDConstants.ItemsType.Hero);
        if (showEmptyDetail) {
            showEmptyHeroDetail ();
        }

        int maxKnightHireNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum ();

        // The unlock slot is shown only while the hire cap is below the number of heroes per page.
        if(maxKnightHireNum >= SDConstants.roundTableHeroesNumPerPage)
        {
            itemUnlock.gameObject.SetActive(false);
        }
        else 
        {
            itemUnlock.gameObject.SetActive(true);
        }

        int currentHireNum = PersistentSingleton<SDDataManager>.Instance.getCurrentHireNum ();
        int maxHireNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum ();
        knightNumText.text = SDGameManager.GetTranslation("KnightNumber") + currentHireNum + "/" + maxHireNum;

        // Integer division plus one spare row. Example: a cap of 10 gives 10 / 3 = 3, plus 1 makes
        // 4 rows, or 720 units; a cap of 9 also gives 4 rows.
        scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight*(maxHireNum/3+1));
    }

    public void resetScollViewPosition(){
        scrollRect.content.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Clears the selection flag that knightsInit set, so other screens stop treating taps as
    /// knight selection.
    /// </summary>
    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = false;
    }

    public void showEmptyHeroDetail(){
        clickKnightHintText.text = SDGameManager.T ("clickKnightHintText");
        heroDetail.gameObject.SetActive (false);
    }

    public void sortKnightByLevel()
    {
        pageController.pageIndex = 0;
        pageController.showHeroesOwnedByLevel ();
    }

    public void sortKnightByFightForce()
    {
        pageController.pageIndex = 0;
        pageController.showHeroesOwnedByFightForce ();
    }

    public void gotoHireBtnTapped()
    {
        // This flag is set before the sub-panel is shown, so the sub-panel can tell it was opened
        // from here.
        PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = true;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (hirePanel.transform);
        hirePanel.initHirePanel ();
    }

    public void gotoDecorationPanelBtnTapped()
    {
        PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = true;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (decorationPanel.transform);
        decorationPanel.initDecoration ();
    }

}
