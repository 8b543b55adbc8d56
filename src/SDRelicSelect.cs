/*
 * Relic choice panel: tapping one of three relics resets the run through SDDataManager, marks that
 * relic owned and hides the panel.
 */
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SDRelicSelect : MonoBehaviour
{
    public Image relicImg1;
    public Image relicImg2;
    public Image relicImg3;
    public Text relicText1;
    public Text relicText2;
    public Text relicText3;
    int relicIndex1;
    int relicIndex2;
    int relicIndex3;

    void Start()
    {

    }
    public void initRelicSelectPanel()
    {
    }


    public void initRelic(int index, int relicIndex)
    {
    }

    /// <summary>
    /// Each relic button resets the run before calling setRelicOwned, so the relic is recorded only
    /// after equipment and coins are cleared.
    /// </summary>
    public void relic1BtnTapped()
    {
        clearData();
        SDDataManager.Instance.setRelicOwned(relicIndex1);
        closeBtnTapped();
    }

    public void relic2BtnTapped()
    {
        clearData();
        SDDataManager.Instance.setRelicOwned(relicIndex2);
        closeBtnTapped();

    }

    public void relic3BtnTapped()
    {
        clearData();
        SDDataManager.Instance.setRelicOwned(relicIndex3);
        closeBtnTapped();
    }

    /// <summary>
    /// The dimension goes up by one, equipment and coins are cleared, and the highest passed level
    /// returns to 1.
    /// </summary>
    public void clearData()
    {

        // Add dimension;
        SDDataManager.Instance.SetDimension(SDDataManager.Instance.GetDimension() + 1);
        gameObject.SetActive(false);

        //clear player gold, items
        SDDataManager.Instance.clearEquipments();
        SDDataManager.Instance.SetCoin(0);

        //level reset
        SDDataManager.Instance.SetMaxPassLevel(1);
    }

    public void closeBtnTapped()
    {
        gameObject.SetActive(false);
    }

}
