/*
 * Displays one selected potion and handles using it in battle. initPotionDetail looks up the
 * potion's CSV row to fill the texts and images. useBtnTapped spends one potion, then writes the
 * target, function name and numeric parameters onto the SDBattleManager. cancelUseBtnTapped gives
 * the potion back and hands control to the acting unit's default skill.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTPotionDetail : MonoBehaviour
{
    /// <summary>
    /// Set by the caller before initPotionDetail or useBtnTapped; initEmptyPotionPanel clears it.
    /// </summary>
    public RTSingleBagItem currPotion;
    public Text itemName;
    public Text itemNum;
    public Image itemImg;
    public Text levelText;
    public Text itemDes;
    public Image frameImg;
    /// <summary>
    /// Copied from the CSV "special" column and later split by parseSpecialStr.
    /// </summary>
    public string specialStr;
    public string target;

    public SDBattleManager battleManager;
    public RTPotionPanel potionPanel;

    public Transform useBtn;
    public Transform cancelBtn;

    void Start()
    {
    }

    public void initEmptyPotionPanel()
    {
        itemImg.sprite = Resources.Load<Sprite>("Sprites/empty");
        frameImg.sprite = Resources.Load<Sprite>("Sprites/empty");
        levelText.text = string.Empty;
        itemName.text = string.Empty;
        itemNum.text = string.Empty;
        itemDes.text = string.Empty;

        currPotion = null;
        useBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// Scans rows until the first one whose id matches currPotion.itemId, then stops. currPotion
    /// must not be null here.
    /// </summary>
    public void initPotionDetail()
    {
        var potions = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");

        for (var i=0;i< potions.Count;i++)
        {
            var dict = potions[i];
            if(PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]) == currPotion.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dict["image"]);
                itemName.text = SDGameManager.T("POTION_NAME_" + currPotion.itemId);
                specialStr = dict["special"];
                target = dict["target"];
                var rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["rarity"]);
                // Rarity is 1-based: rarity 1 takes the first frame sprite.
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];
                levelText.text = SDGameManager.T("LV.") + dict["level"];
                itemDes.text = "DES:XXXXX";

                if (currPotion.itemLevel > 1)
                {
                    itemName.text += SDGameManager.T("LV.") + currPotion.itemLevel;

                }
                // The description is built from the translated template plus the special string,
                // replacing the text set just above.
                itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(dict["des"]), specialStr);
                itemNum.text = "X" + currPotion.itemNum;
                useBtn.gameObject.SetActive(true);
                break;
            }
        }
    }

    public void useBtnTapped()
    {
        if(currPotion != null)
        {
            PersistentSingleton<SDDataManager>.Instance.consumePotion(currPotion.itemId, 1);
            battleManager.potionTarget = target;
            // These three ids ask the battle manager to show target selection with true; every
            // other potion passes false.
            if(currPotion.itemId == 10040 || currPotion.itemId == 10041 || currPotion.itemId == 10042)
            {
                battleManager.showPotionTarget(true);
            }
            else
            {
                battleManager.showPotionTarget(false);
            }
            PersistentSingleton<SDGameManager>.Instance.isUsingPotion = true;
            // Runs after the target is set and before the panel closes, so the battle manager has
            // all the potion parameters at that point.
            parseSpecialStr();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("usePotion", 1);
            potionPanel.closeBtnTapped();
            cancelBtn.gameObject.SetActive(true);
        }
    }

    public void cancelUseBtnTapped()
    {
        // Reverses the consume in useBtnTapped by adding one potion back. It assumes currPotion is
        // still set.
        PersistentSingleton<SDDataManager>.Instance.addPotion(currPotion.itemId, true, 1);
        cancelBtn.gameObject.SetActive(false);
        PersistentSingleton<SDGameManager>.Instance.isUsingPotion = false;
        battleManager.currentActionUnit._apController.refreshSKillsState();
        // Re-selects the acting unit's default skill once the potion choice is abandoned.
        battleManager.currentActionUnit._apController._defalutSkill.BtnTapped();
    }

    /// <summary>
    /// Expects "name:a", "name:a,b", or "name:a|other:b". Scaled values are multiplied by 1 +
    /// mgDmgPerc/100 and rounded: with a of 100 and mgDmgPerc 20, the result is 120. A string with
    /// more than two segments sets nothing.
    /// </summary>
    public void parseSpecialStr()
    {
        var mgDmgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
        var str = specialStr.Split('|');

        if (str.Length == 1)
        {
            var oneStr = str[0].Split(':');
            battleManager.potionFuncionName = oneStr[0];
            var pars = oneStr[1].Split(',');

            if (pars.Length == 1)
            {
                battleManager.param1 = PersistentSingleton<SDDataManager>.Instance.getInteger(pars[0]);
                // A single-value addHPPercentage keeps its raw number; any other single-value
                // function is scaled.
                if (oneStr[0] != "addHPPercentage")
                {
                    battleManager.param1 = Mathf.RoundToInt(battleManager.param1 * (1 + mgDmgPerc / 100.0f));

                }
            }
            else
            {
                battleManager.param1 = PersistentSingleton<SDDataManager>.Instance.getInteger(pars[0]);
                // The first value stays unscaled when it is 9999 or when the function is addDef or
                // blind. The second value is never scaled.
                if (battleManager.param1 != 9999 && oneStr[0] != "addDef" && oneStr[0] != "blind")
                {
                    battleManager.param1 = Mathf.RoundToInt(battleManager.param1 * (1 + mgDmgPerc / 100.0f));

                }
                battleManager.param2 = PersistentSingleton<SDDataManager>.Instance.getInteger(pars[1]);
            }
        }
        else if (str.Length == 2)
        {
            var oneStr = str[0].Split(':');
            if (oneStr[0] == "addHP")
            {
                // A two-part addHP becomes the combined addHpAndMp function. The second segment's
                // name is ignored and only its number is used.
                battleManager.potionFuncionName = "addHpAndMp";
            }
            else
            {
                battleManager.potionFuncionName = oneStr[0];
            }

            battleManager.param1 = PersistentSingleton<SDDataManager>.Instance.getInteger(oneStr[1]);
            battleManager.param1 = Mathf.RoundToInt(battleManager.param1 * (1 + mgDmgPerc / 100.0f));

            var twoStr = str[1].Split(':');
            battleManager.param2 = PersistentSingleton<SDDataManager>.Instance.getInteger(twoStr[1]);
            battleManager.param2 = Mathf.RoundToInt(battleManager.param2 * (1 + mgDmgPerc / 100.0f));
        }
    }
}
