/*
 * Builds the elf stone breakdown. Seven player statistics from SDDataManager each turn into a
 * stone count by a fixed rule, and each is shown on its own line with the count in green. The sum
 * is then multiplied by a factor taken from the highest passed level, and that factor and the
 * total appear in a second label.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTElfInfoPanel : MonoBehaviour {
    public Text elfStoneCalcuText;
    public Text currStoneText;
    void Start () {
	
	}
    public void initElfInfoPanel() {
        int allStone=0;
        elfStoneCalcuText.text = string.Empty;
        //first
        int currentLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int currentDimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        // Each level past 90 counts as one stone: level 150 gives 60, and any level up to 90 gives
        // 0.
        int stoneNum1 = currentLv - 100 + 10;
        if (stoneNum1 < 0) {
            stoneNum1 = 0;
        }
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_CurrLv")+ currentLv + "->"+ SDGameManager.T("ElfStone") +getTextColor("green", ""+ stoneNum1) + "\n";

        //second
        int star5KnightsNum= PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
        // Integer division: 7 five-star knights give 3 stones.
        int stoneNum2 = star5KnightsNum / 2;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_5StarKnightsNum")+ star5KnightsNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum2) + "\n";

        //third
        int star5KnightsMaxLvNum = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
        int stoneNum3 = star5KnightsMaxLvNum / 1;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_MaxLvKnightsNum")+ star5KnightsMaxLvNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum3) + "\n";

        //forth
        int goldNum= PersistentSingleton<SDDataManager>.Instance.GetCoin();
        // One stone per full million coins: 2,500,000 gives 2.
        int stoneNum4 = goldNum / 1000000;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_GoldNum") + BigNumber.getBigNumber(goldNum) + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum4) + "\n";

        //fifth
        int guildLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        // Main castle level / 3, here and below forge potion count / 30 and five-star equipment /
        // 10, all rounded down.
        int stoneNum5 = guildLv / 3;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_GuildNum")+ guildLv + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum5) + "\n";
        //sixth
        int forgePotionNum= PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
        int stoneNum6 = forgePotionNum / 30;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_ForgePotionNum")+ forgePotionNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum6) + "\n";
        //seventh
        int star5EquipNum= PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
        int stoneNum7 = star5EquipNum / 10;
        elfStoneCalcuText.text += SDGameManager.T("ElfStone_MaxLvEquipNum")+ star5EquipNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + stoneNum7) + "\n";

        allStone = stoneNum1 + stoneNum2 + stoneNum3 + stoneNum4 + stoneNum5 + stoneNum6 + stoneNum7;
        // The multiplier is (level − 100) / 10 + 1, floored at 0, with C# division truncating
        // toward zero. Level 150 gives 6; level 95 gives −5/10 = 0, so 1; level 90 or lower gives
        // 0, which zeroes the total.
        allStone *= Mathf.Max(0,((currentLv - 100) / 10 + 1));
        currStoneText.text =string.Format( SDGameManager.T("ElfStone_Dimension_Text"), Mathf.Max(0, (currentLv - 100) / 10 + 1))+"\n";
        currStoneText.text += "<color=#FF7660>" +SDGameManager.T("ElfStoneAvailable")+":" + allStone + "</color>";
    }

    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }
    /// <summary>
    /// Wraps the text in a rich-text color tag for "red", "green" or "blue"; any other name returns
    /// an empty string, which drops the text.
    /// </summary>
    public string getTextColor(string color, string txt) {
        string s = string.Empty;
        if (color == "red")
        {
            s = "<color=#FF0000FF>" + txt + "</color>";
        }
        else if (color == "green")
        {
            s = "<color=#68C26CFF>" + txt + "</color>";
        }
        else if (color == "blue")
        {
            s = "<color=#3485FFFF>" + txt + "</color>";
        }
        return s;
    }

}
