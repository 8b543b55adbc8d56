/*
 * Fills the elf stone store. The first SDConstants.elfStoreStoneNum relics from SDDataManager are
 * copied into the item slots in order, each marked sold if owned, and then the label of current
 * relic bonuses is rebuilt. The detail popup calls initElfStorePanel again when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;

public class RTElfStorePanel : MonoBehaviour {
    public RTSingleElfStoneItem[] elfstoneItems;
    public RTElfItemDetail elfstoneItemDetail;

    public Text currElfStoneEffectText;
    public Transform content;
    void Start () {
	
	}
    public void initElfStorePanel() {
        List<GDERelicData> relics=PersistentSingleton<SDDataManager>.Instance.getRelics();

        // Both relics and elfstoneItems must hold at least elfStoreStoneNum entries.
        for (int i = 0; i < SDConstants.elfStoreStoneNum; i++)
        {
            GDERelicData relic = relics[i];
            elfstoneItems[i].itemId = relic.id;
            elfstoneItems[i].isSold = relic.isOwned;
            elfstoneItems[i].InitElfStoneItem();
        }
        refreshCurrEffect();
    }
    public void refreshCurrEffect() {

        // Five percentages fill localized templates with colored numbers. Line breaks after the
        // second and fourth lay them out as two, two and one per line, with a space only between
        // the first pair.
        currElfStoneEffectText.text = string.Empty;
        int num1 = PersistentSingleton<SDDataManager>.Instance.getHpPerc();
        currElfStoneEffectText.text +=string.Format( SDGameManager.T("Relic_DES_1"), "<color=#fb2c2c>" + num1 + "</color>") +" ";
        int num2 = PersistentSingleton<SDDataManager>.Instance.getStrPerc();
        currElfStoneEffectText.text +=string.Format(SDGameManager.T("Relic_DES_2"), "<color=#fc00e8>" + num2 + "</color>")+"\n";
        int num3 = PersistentSingleton<SDDataManager>.Instance.getMpPerc();
        currElfStoneEffectText.text +=string.Format(SDGameManager.T("Relic_DES_3"), "<color=#2c74fb>" + num3 + "</color>") +"";
        int num4 = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
        currElfStoneEffectText.text +=string.Format(SDGameManager.T("Relic_DES_4"), "<color=#21ffae>" + num4 + "</color>")+"\n";
        int num5 = PersistentSingleton<SDDataManager>.Instance.getGoldPerc();
        currElfStoneEffectText.text +=string.Format(SDGameManager.T("Relic_DES_5"), "<color=#ffd629>" + num5 + "</color>");
    }
    public void resetScollViewPosition() {
        content.localPosition = Vector3.zero;
    }
    public void closeBtnTapped() {

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }

}
