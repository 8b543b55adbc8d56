/*
 * Shows a material exchange panel. initDispatchExchange writes the ratio label and fills the item
 * slots for the selected type, taking rows from the "material" CSV and filtering them by a type
 * string chosen from the tab index. While the panel is open, tab buttons, the 1/10 ratio toggle
 * and a once-per-second refresh of the wood, stone and copper counts drive it. The dispatch panel
 * sets ratio and currentTypeIndex before it calls initDispatchExchange.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RTDispatchExchange : MonoBehaviour {
    public RTSingleExchangeItem[] exchangeItems;
    public int ratio;
    public Text ratioText;
    public Text woodNumText;
    public Text stoneNumText;
    public Text copperNumText;
    /// <summary>
    /// Countdown in seconds for Update. It starts at 0, so the first frame refreshes the counts at
    /// once.
    /// </summary>
    private float t;
    public Transform[] exchangeBtns;
    public int currentTypeIndex;
    public Image[] typeBtnImages;
    public Button[] typeBtns;
    void Start () {
	
	}
    public void initDispatchExchange() {
        ratioText.text = "X" + ratio;
        initMaterialByType(currentTypeIndex);
    }
    public void materialTypeSelectBtnTapped(int index) {
        // Tapping the tab already shown does nothing, so the slots are not rebuilt.
        if (currentTypeIndex != index) {
            initMaterialByType(index);
        }
    }
    public void initMaterialByType(int index) {
        currentTypeIndex = index;
        setTypeBtnActived(index);
        List<Dictionary<string, string>> items =PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        // Index of the next free slot in exchangeItems. Slots fill in CSV order, so there must be
        // at least as many slots as rows of the chosen type; slots past the last match are not
        // touched here.
        int counter = 0;
        for (int i = 0;i< items.Count;i++) {
            Dictionary<string, string> item = items[i];
            if (item["materialType"] == getMaterialTypeByIndex(index))
            {
                exchangeItems[counter++].initExchangeItem(PersistentSingleton<SDDataManager>.Instance.getInteger(item["id"]));
            }
        }       
    }
    public void setTypeBtnActived(int index) {
        for (int i = 0; i < typeBtnImages.Length; i++) {
            // The selected tab gets the second background sprite and its Button is disabled so it
            // can't be tapped again; every other tab gets the first sprite and is enabled.
            if (i == index) {
                typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[1];
                typeBtns[i].enabled = false;
            }else {
                typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[0];
                typeBtns[i].enabled = true;
            }
        }
    }
    /// <summary>
    /// Maps tab index 0 to 3 onto the materialType column values; any other index returns
    /// string.Empty.
    /// </summary>
    public string getMaterialTypeByIndex(int index) {
       string s=string.Empty;
        if (index == 0)
        {
            s= "wood";
        }
        else if (index == 1)
        {
            s= "steel";
        }else if (index == 2)
        {
            s = "stone";
        }
        else if (index == 3)
        {
            s= "magicFragment";
        }

        return s;
    }
    public void refreshMaterialNum() {
        woodNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getWoodNum());
        stoneNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getStoneNum());
        copperNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getCopperNum());
    }
    void Update () {
        t -= Time.deltaTime;
        if (t <= 0) {
            // Reset to one second, so the counts refresh about once per second rather than every
            // frame.
            t = 1;
            refreshMaterialNum();
            return;
        }
    }
    public void closeBtnTapped() {

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);

    }
    public void ratioBtnTapped() {
        // Toggles only between 1 and 10; any other ratio stays as it is, and the label and slots
        // are rebuilt either way.
        if(ratio==1)
            ratio = 10;
        else if(ratio==10)
            ratio = 1;
        initDispatchExchange();
    }
}
