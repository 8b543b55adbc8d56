/*
 * Builds the rich-text body of the knight-hire info panel from the data manager's per-career
 * unlock levels, its current building levels and the "CareerUnlock" CSV table.
 * InitKnightHireInfoPanel is the entry point and calls the three section builders in order:
 * careers already unlocked, careers still at level 0 with their first unlock requirements, and
 * unlocked careers below level 5 with the requirements for their next level. Each CSV lookup hands
 * the matching row to getUnlockConditionText, which lists only the building levels the player has
 * not yet reached. getTextColor and getStarText wrap these pieces in colour tags and level-range
 * labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTKnightHireInfo : MonoBehaviour {

    /// <summary>
    /// Shows the guild (main castle) level line.
    /// </summary>
    public Text guildLevelText;
    /// <summary>
    /// Receives the whole multi-section career text assembled by InitKnightHireInfoPanel, so it
    /// needs a Text component with rich text enabled for the colour tags to render.
    /// </summary>
    public Text unlockedKnightText;
    public Text careerText;


    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Re-reads every value on each call, so calling it again after a building or career level
    /// changes refreshes the panel. Nothing here is cached.
    /// </summary>
    public void InitKnightHireInfoPanel() 
    { 
        int guildLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        // The level number is appended directly after the translated "Level" word with no
        // separator, e.g. "...Level" + "3".
        guildLevelText.text = SDGameManager.T("Guild") + ":" + SDGameManager.T("Level") + guildLevel.ToString();
        // Section order is fixed as header, body, header, body, header, body, hint.
        // getNewCareerUnlockText and getLockedCareerText each read the CSV themselves, so one
        // refresh reads "CareerUnlock" twice.
        unlockedKnightText.text = SDGameManager.T("CareerAvailable") + "\n" + getUnlockedCareerText () + "\n" + SDGameManager.T("NewCareerUnlockCondition") + "\n" + getNewCareerUnlockText () + "\n" + SDGameManager.T("AddHighLvKnigtProb") + "\n" + getLockedCareerText () + "\n" + SDGameManager.T("AddHighLvKnigtProbHint");
    }

    /// <summary>
    /// Lists, in blue, the name of every career whose unlocked level is non-zero, in a fixed order
    /// from Soldier to Angel. A line break is inserted after every third name shown, so locked
    /// careers do not leave gaps in the rows.
    /// </summary>
    public string getUnlockedCareerText()
    {
        string tempText = string.Empty;
        // len counts how many career names have been appended so far; trail is the count at which
        // the next line break is due.
        int len = 0;
        // trail starts at 3 and grows by 3 after each break. Because it then exceeds len, a break
        // fires only once per group even when later careers are locked and len stays the same.
        int trail = 3;

        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Soldier"))+" ";
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Mage"))+" ";
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Priest"))+" ";
        }
        // Example with all nine careers unlocked: len reaches 3 here, so a newline is added and
        // trail becomes 6. Archer and Paladin bring len to 5 with no break, Thief makes 6 % 6 == 0
        // for the second break, and Vagrant, Elf and Angel fill the third row.
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Archer"))+" ";
        }
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Paladin"))+" ";
        }
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Theft"))+" ";
        }
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Vagrant"))+" ";
        }
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Elf"))+" ";
        }
        if ((len != 0) && (len % trail == 0))
        {
            tempText = tempText + "\n";
            trail = trail + 3;
        }
        // No break check follows Angel, the last career, because the closing newline below ends
        // the list anyway.
        if(PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv() != 0)
        {
            len++;
            tempText += getTextColor("blue", SDGameManager.T("Angel"))+" ";
        }
        // Always appended, so when no career is unlocked the method returns just "\n".
        tempText = tempText + "\n";

        return tempText;
    }

    /// <summary>
    /// Covers careers whose unlocked level is 0. For each one it writes the blue name and a colon,
    /// then the unmet building requirements from the level-1 row of the CSV. If at least one career
    /// is locked the translated "NONE" is never added, even when all of its requirements are
    /// already met and the text after the colon is empty.
    /// </summary>
    public string getNewCareerUnlockText()
    {
        string tempText = string.Empty;
        bool isFlag = false;
        // Each row is a column-name-to-text dictionary. The lookups below index it directly, so a
        // row missing either key throws KeyNotFoundException.
        List<Dictionary<string, string>> listData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");

        int sLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv();
        // Inside this block sLv is 0, so (sLv + 1) always looks for the level "1" row.
        if(sLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Soldier"))+":";
            // Stops at the first matching row. If no row matches, the name and colon are written
            // with no condition text and no trailing newline, so the next career's name runs on
            // the same line.
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "战士")
                {
                    // The match is an exact string comparison against the level's decimal text, so
                    // a cell like "1.0" or " 1" would not match level 1.
                    if(data["等级"] == (sLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int mLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv();
        if(mLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Mage"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "法师")
                {
                    if(data["等级"] == (mLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int pLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv();
        if(pLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Priest"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "牧师")
                {
                    if(data["等级"] == (pLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int aLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv();
        if(aLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Archer"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "弓箭手")
                {
                    if(data["等级"] == (aLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int sPLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv();
        if(sPLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Paladin"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "圣骑士")
                {
                    if(data["等级"] == (sPLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int tLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv();
        if(tLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Theft"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "盗贼")
                {
                    if(data["等级"] == (tLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int tmpLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv();
        if(tmpLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Vagrant"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "流浪汉")
                {
                    if(data["等级"] == (tmpLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int eLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv();
        if(eLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Elf"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "精灵")
                {
                    if(data["等级"] == (eLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int aaLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv();
        if(aaLv == 0)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Angel"))+":";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "天使")
                {
                    if(data["等级"] == (aaLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        // Reached only when every career already has a non-zero level.
        if(!isFlag)
            tempText += SDGameManager.T("NONE");

        return tempText;
    }

    /// <summary>
    /// Covers careers that are unlocked but not yet at level 5. Each line is the blue name, a
    /// space, the level label for the next level, an em dash and the unmet requirements for that
    /// next level. It mirrors getNewCareerUnlockText except for the level test and the label.
    /// </summary>
    public string getLockedCareerText()
    {
        string tempText = string.Empty;
        bool isFlag = false;

        List<Dictionary<string, string>> listData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");

        int sLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv();
        // Level 0 is left to the new-career section and level 5 is treated as the cap. Example:
        // Soldier at level 2 shows getStarText(3), the "LV." label with "10-15", and then the
        // requirements from the Soldier row whose level is "3".
        if(sLv != 0 && sLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Soldier"))+" "+ getStarText(sLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "战士")
                {
                    // Looks up the row for the next level, matching the lv + 1 passed to
                    // getStarText above.
                    if(data["等级"] == (sLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int mLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv();
        if(mLv != 0 && mLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Mage"))+" "+ getStarText(mLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "法师")
                {
                    if(data["等级"] == (mLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int pLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv();
        if(pLv != 0 && pLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Priest"))+" "+ getStarText(pLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "牧师")
                {
                    if(data["等级"] == (pLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int aLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv();
        if(aLv != 0 && aLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Archer"))+" "+ getStarText(aLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "弓箭手")
                {
                    if(data["等级"] == (aLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int sPLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv();
        if(sPLv != 0 && sPLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Paladin"))+" "+ getStarText(sPLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "圣骑士")
                {
                    if(data["等级"] == (sPLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int tLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv();
        if(tLv != 0 && tLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Theft"))+" "+ getStarText(tLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "盗贼")
                {
                    if(data["等级"] == (tLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int tmpLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv();
        if(tmpLv != 0 && tmpLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Vagrant"))+" "+ getStarText(tmpLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "流浪汉")
                {
                    if(data["等级"] == (tmpLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int eLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv();
        if(eLv != 0 && eLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Elf"))+" "+ getStarText(eLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "精灵")
                {
                    if(data["等级"] == (eLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        int aaLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv();
        if(aaLv != 0 && aaLv != 5)
        {
            isFlag = true;

            tempText += getTextColor("blue", SDGameManager.T("Angel"))+" "+ getStarText(aaLv+1)+"—";
            for(int k = 0; k < listData.Count; k++)
            {
                Dictionary<string, string> data = listData[k];
                if(data["职业"] == "天使")
                {
                    if(data["等级"] == (aaLv+1).ToString())
                    {
                        tempText = tempText + getUnlockConditionText(data) + "\n";
                        break;
                    }
                }
            }
        }

        // Reached when every career is either still locked or already at level 5.
        if(!isFlag)
            tempText += SDGameManager.T("NONE");

        return tempText;
    }

    /// <summary>
    /// Turns one CSV row into a list of the building levels the player still lacks. For each of ten
    /// buildings it reads the required level with getInteger and compares it with the current
    /// decoration level from the data manager. A missing column throws KeyNotFoundException.
    /// </summary>
    public string getUnlockConditionText(Dictionary<string, string> s)
    {
        string tempText = string.Empty;

        int wallLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["城墙"]);
        int gardenLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["花园"]);
        int congressHallLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["议会大厅"]);
        int knightResidenceLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["骑士住所"]);
        int knightRestaurantLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["骑士餐厅"]);
        int altarLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["祭坛"]);
        int stableLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["马厩"]);
        int utilityRoomLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["杂物室"]);
        int mageHallLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["魔法师大厅"]);
        int theaterLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["剧院"]);

        // A required level of 0 means no requirement. A requirement already met or exceeded is
        // left out. Example: wall required 4 and current wall level 2 gives green "Walls" plus red
        // "Lv.4"; a current level of 4 or more gives nothing.
        if (wallLv != 0 && wallLv > PersistentSingleton<SDDataManager>.Instance.getDecoWallLv())
        {
            // Each entry is the green translated building name immediately followed by the red
            // "Lv.N" and a trailing space. The string.Empty in between adds no characters.
            tempText += getTextColor ("green", SDGameManager.T ("Walls")) +string.Empty + getTextColor ("red", "Lv."+wallLv) + " ";
        }
        if (gardenLv != 0 && gardenLv > PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv())
        {
            tempText += getTextColor ("green", SDGameManager.T ("Garden")) +string.Empty + getTextColor ("red", "Lv."+gardenLv) + " ";
        }
        if (congressHallLv != 0 && congressHallLv > PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv())
        {
            tempText += getTextColor ("green", SDGameManager.T ("Concil")) +string.Empty + getTextColor ("red", "Lv."+congressHallLv) + " ";
        }
        if (knightResidenceLv != 0 && knightResidenceLv > PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("KnightsRooms")) +string.Empty + getTextColor ("red", "Lv."+knightResidenceLv) + " ";
        }
        if (knightRestaurantLv != 0 && knightRestaurantLv > PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("DiningHall")) +string.Empty + getTextColor ("red", "Lv."+knightRestaurantLv) + " ";
        }
        if (altarLv != 0 && altarLv > PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("Altar")) +string.Empty + getTextColor ("red", "Lv."+altarLv) + " ";
        }
        if (stableLv != 0 && stableLv > PersistentSingleton<SDDataManager>.Instance.getDecoStableLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("Stable")) +string.Empty + getTextColor ("red", "Lv."+stableLv) + " ";
        }
        if (utilityRoomLv != 0 && utilityRoomLv > PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("LumberRoom")) +string.Empty + getTextColor ("red", "Lv."+utilityRoomLv) + " ";
        }
        if (mageHallLv != 0 && mageHallLv > PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("MagicianHall")) +string.Empty + getTextColor ("red", "Lv."+mageHallLv) + " ";
        }
        if (theaterLv != 0 && theaterLv > PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv())
        {
            tempText += getTextColor ("green", SDGameManager.T("Theater")) +string.Empty + getTextColor ("red", "Lv."+theaterLv) + " ";
        }

        // Empty when every requirement is met, which leaves the caller's label followed directly
        // by its newline.
        return tempText;
    }

    /// <summary>
    /// Hides the panel with the shared UIEffectManager fade-out animation.
    /// </summary>
    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
    }

    /// <summary>
    /// Wraps text in a Unity rich-text colour tag. Only "red", "green" and "blue" are recognised;
    /// any other colour name returns an empty string, so the text itself is lost.
    /// </summary>
    public string getTextColor(string color, string txt)
    {
        string tempText = string.Empty;
        if (color == "red") {
            tempText = "<color=#FF0000FF>" + txt + "</color>";
        }
        else if (color == "green") {
            tempText = "<color=#68C26CFF>" + txt + "</color>";
        }
        else if (color == "blue") {
            tempText = "<color=#3485FFFF>" + txt + "</color>";
        }
        return tempText;
    }

    /// <summary>
    /// Maps a career level to the label shown in the locked-career section. Levels 2 to 5 give the
    /// translated "LV." followed by a fixed range, and any value outside 1 to 5 returns an empty
    /// string.
    /// </summary>
    public string getStarText(int lv)
    {
        string textContent = string.Empty;
        // Level 1 gets a single symbol instead of a range.
        if (lv == 1) {
            textContent = "※";
        }
        else if (lv == 2) {
            textContent = SDGameManager.T("LV.") + "5-10";
        }
        else if (lv == 3) {
            textContent = SDGameManager.T("LV.") + "10-15";
        }
        else if (lv == 4) {
            textContent = SDGameManager.T("LV.") + "15-25";
        }
        else if (lv == 5) {
            textContent = SDGameManager.T("LV.") + "25-30";
        }
        return textContent;
    }
}
