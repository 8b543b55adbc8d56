/*
 * Detail popup for one relic in the elf stone store. It finds the relic's row in the "relic" CSV
 * by the item's id to set the image, name and description, and shows the buy button with its price
 * unless the relic is sold. Buying checks the elf stone balance, leaves the purchase to the item,
 * then closes. Closing rebuilds the store panel and turns shinyCamera back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RTElfItemDetail : MonoBehaviour {
    public RTSingleElfStoneItem equipItem;
    public Text levelText;
    public Text buyPriceText;
    public Text itemName;
    public Image itemImg;
    public Image frameImg;
    public Text itemDes;
    public Button buyBtn;
    public RTElfStorePanel storePanel;
    public Camera shinyCamera;
    void Start () {
	
	}
    public void initStoreItemDetail() {
        // Hidden while this popup is open; closeBtnTapped turns it back on.
        shinyCamera.gameObject.SetActive(false);
        // Rarity is 1-based: rarity 1 picks frame sprite 0.
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
        levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
        List<Dictionary<string, string>> items = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("relic");
        for (int i = 0; i < items.Count; i++) {
            Dictionary<string, string> item = items[i];
            if (item["id"] == equipItem.itemId.ToString())
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/RelicImage/" + item["image"]);
                itemName.text = SDGameManager.T("RELIC_NAME_" + item["id"]);
                itemDes.text = GetDes(SDGameManager.T(item["des"]), item["special"]);
                // The loop stops at the first row whose id matches; with no match, the image, name
                // and description keep their earlier values.
                break;
            }
        }

        refreshBtnStates();
    }
    public string GetDes(string des,string specialStr) {
        string s = string.Empty;
        int val = 0;
        // The special field holds a key and a number separated by a colon. The part after the
        // first colon fills the {0} slot of the description, so "x:15" gives 15; the field needs
        // at least one colon.
        string[] strs = specialStr.Split(new char[] { ':' });
        val = PersistentSingleton<SDDataManager>.Instance.getInteger(strs[1]);
        s = string.Format(des, val);
        return s;
    }
    public void refreshBtnStates()
    {
        if (equipItem.isSold) {
            buyBtn.gameObject.SetActive(false);
        }else {
            buyBtn.gameObject.SetActive(true);
            
            buyPriceText.text = string.Empty+ BigNumber.getBigNumber(equipItem.buyPrice);
        }
    }
    public void buyBtnTapped() {
        if (PersistentSingleton<SDDataManager>.Instance.getElfStoneNum() >= equipItem.buyPrice)
        {
            equipItem.buyBtnTapped();
            // Closing after the purchase also rebuilds the store, so the slot shows as sold.
            closeBtnTapped();
        }
        else {
            string message = SDGameManager.T("ElfStoneNotEnough");
            SLPopoutController.CreatePopoutMessage(message, 901);
        }
    }
    public void closeBtnTapped() {

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
        storePanel.initElfStorePanel();
        shinyCamera.gameObject.SetActive(true);
    }

}
