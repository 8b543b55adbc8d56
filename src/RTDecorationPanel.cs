/*
 * Drives a Unity UI panel for ten upgradeable buildings and a main castle whose level caps them,
 * mirroring levels kept by the SDDataManager singleton. initDecoration hides the red dot, reloads
 * nine buildings through their init methods, and then refreshes the castle level, progress bar and
 * next-milestone hint. Each building's tap handler checks the level cap, the coin balance and that
 * the building is still below the castle level. It then spends coins, persists the upgrade,
 * reloads the building, checks career unlocks and calls initMainCastle, which detects a castle
 * level change and raises popouts. Every handler gates on the cached castle level in
 * mainCastleCurrLv, so it must be refreshed before the buttons are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTDecorationPanel : MonoBehaviour
{
    /// <summary>
    /// Each building has the same five members: its image, a level label, a label for the next
    /// upgrade price, the level last read from SDDataManager, and the coin price from that level to
    /// the next as computed by getUpgradePriceByLv. Only the building's init method refreshes the
    /// level and price, so a tap handler works from the values of the last refresh.
    /// </summary>
    public Image wallImg;
    public Text wallLvText;
    public Text wallUpgradeText;
    public int wallCurrLv;
    public int wallUpgradePrice;

    public Image gardenImg;
    public Text gardenLvText;
    public Text gardenUpgradeText;
    public int gardenCurrLv;
    public int gardenUpgradePrice;

    public Image congressHallImg;
    public Text congressHallLvText;
    public Text congressHallUpgradeText;
    public int congressHallCurrLv;
    public int congressHallUpgradePrice;

    public Image knightResidenceImg;
    public Text knightResidenceLvText;
    public Text knightResidenceUpgradeText;
    public int knightResidenceCurrLv;
    public int knightResidenceUpgradePrice;

    public Image knightRestaurantImg;
    public Text knightRestaurantLvText;
    public Text knightRestaurantUpgradeText;
    public int knightRestaurantCurrLv;
    public int knightRestaurantUpgradePrice;

    public Image altarImg;
    public Text altarLvText;
    public Text altarUpgradeText;
    public int altarCurrLv;
    public int altarUpgradePrice;

    public Image stableImg;
    public Text stableLvText;
    public Text stableUpgradeText;
    public int stableCurrLv;
    public int stableUpgradePrice;

    public Image utilityRoomImg;
    public Text utilityRoomLvText;
    public Text utilityRoomUpgradeText;
    public int utilityRoomCurrLv;
    public int utilityRoomUpgradePrice;
	
    public Image mageHallImg;
    public Text mageHallLvText;
    public Text mageHallUpgradeText;
    public int mageHallCurrLv;
    public int mageHallUpgradePrice;

    public Image theaterImg;
    public Text theaterLvText;
    public Text theaterUpgradeText;
    public int theaterCurrLv;
    public int theaterUpgradePrice;
	
    /// <summary>
    /// Shared upper bound for every building and for the main castle. Tap handlers refuse upgrades
    /// once a level reaches it, and the labels switch to the MAX text.
    /// </summary>
    int maxDecoLevel = 30;

    /// <summary>
    /// Exp required for the next castle level, stored by initMainCastle. refreshProgressBar reads
    /// this value again from SDDataManager instead of using the field.
    /// </summary>
    int mainCastleNextLvReqExp;
    public Image mainCastleImg;
    public Text mainCastleLvText;
    /// <summary>
    /// Cached castle level. Each building handler allows an upgrade only while the building is
    /// strictly below it, and initMainCastle compares against it to detect a castle level-up.
    /// </summary>
    public int mainCastleCurrLv;
    /// <summary>
    /// Fill image of the castle exp bar. Its X scale is set to the fraction of exp earned toward
    /// the next castle level.
    /// </summary>
    public Image mainCastleForeImg;

    public Transform progressBar;

    public ScrollRect scrollRect;
    /// <summary>
    /// Rebuilt on close when SDGameManager flags that this panel was opened from the knight manager
    /// panel.
    /// </summary>
    public RTKnightManagePanel knightManagePanel;

    public Text upgradeHintText;
    public Text mainCastleExpText;

    /// <summary>
    /// Optional reference; closeBtnTapped refreshes the home scene only when this is assigned.
    /// </summary>
    public SDHomeScene homeScene;


    /// <summary>
    /// Hidden at the start of every initDecoration refresh.
    /// </summary>
    public RTBasicRedDotController redDotController;

    /// <summary>
    /// Effect anchors looked up by the integer value of SDConstants.BuildingType in
    /// showUpgradeAnim, so the array order must follow that enum.
    /// </summary>
    public Transform[] upgradeImgs;
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Refreshes the whole panel from stored data. refreshMainCastle runs last and sets
    /// mainCastleCurrLv, which the tap handlers and initMainCastle rely on.
    /// </summary>
    public void initDecoration()
    {
        redDotController.hideRedDot();
        initWall();
        initGarden();
        initCongressHall();
        initKnightResidence();
        initKnightRestaurant();
        initAltar();
        initStable();
        initUtilityRoom();
        initMageHall();

        refreshMainCastle();
    }

    /// <summary>
    /// Localized MAX label, used by every building and by the castle once their level reaches
    /// maxDecoLevel.
    /// </summary>
    public string GetMaxLevelText()
    {
        return SDGameManager.T("MAX");
    }
    /// <summary>
    /// Refreshes the castle display without any popouts, unlike initMainCastle. It reloads the
    /// level, redraws the bar and hint, then sets the label. The max check runs before the zero
    /// check, so level 0 shows NOT_BUILD_YET and level 30 or more shows MAX; either override
    /// replaces the LV.x/30 string.
    /// </summary>
    public void refreshMainCastle()
    {
        mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        refreshProgressBar();
        refreshUpgradeHintText();

        mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv + "/" + maxDecoLevel;
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleLvText.text = GetMaxLevelText();
        }

        if (mainCastleCurrLv == 0)
        {
            mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Rounds the castle level down to a multiple of three and adds three. The result is the next
    /// level at which initMainCastle raises the hire-cap popouts. Example: level 7 gives 7/3 = 2 by
    /// integer division, and 2*3+3 = 9. Level 9 gives 12, level 0 gives 3, and level 30 gives 33,
    /// which exceeds 30 and selects the max-level hint.
    /// </summary>
    public void refreshUpgradeHintText()
    {
        int nextLv = ((mainCastleCurrLv / 3) * 3) + 3;
        // The bound is the literal 30, the same value that maxDecoLevel starts with.
        if (nextLv > 30)
        {
            upgradeHintText.text = SDGameManager.T("GuildMAXLevel");
        }
        else
        {
            string hintText = string.Format(SDGameManager.T("UpgradeGuild"), nextLv);
            upgradeHintText.text = hintText;
        }
    }

    //點升級主城，判斷是否有升級到需要樣式表
    public void initMainCastle()
    {
        // Keeps the cached level before reloading so that a change can be detected. This relies on
        // mainCastleCurrLv already matching the stored level from an earlier refresh; otherwise
        // the difference alone triggers the level-up popouts.
        int lastLv = mainCastleCurrLv;
        mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        mainCastleNextLvReqExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();


        refreshProgressBar();
        refreshUpgradeHintText();


        // A changed level means the castle leveled up during the building upgrade that called this
        // method. At multiples of three, the code passes 3 to changeMaxKnightHireNum and creates
        // the knight-number popout before the castle popout. Other new levels get a hint message
        // and the castle popout. An unchanged level gets only the upgrade-success message.
        if (lastLv != mainCastleCurrLv)
        {
            if (mainCastleCurrLv % 3 == 0)
            {
                string hintText = string.Format(SDGameManager.T("UpgradeGuildMsg"),mainCastleCurrLv);
                SLPopoutController.CreatePopoutMessage(hintText, 907);
                PersistentSingleton<SDDataManager>.Instance.changeMaxKnightHireNum(3);

                creatKnightMaxNumAddPopout();
                creatCastleUpgradePopout();
            }
            else
            {
                string hintText = string.Format(SDGameManager.T("GuildUpgradeHint"), mainCastleCurrLv);
                SLPopoutController.CreatePopoutMessage(hintText, 908);
                creatCastleUpgradePopout();
            }
        }
        else
        {
            string hintText = SDGameManager.T("UpgradeSuccess");
            SLPopoutController.CreatePopoutMessage(hintText, 909);
        }

        // Here the zero check runs before the max check, the reverse of refreshMainCastle. Since 0
        // and 30 cannot both hold, the label comes out the same either way.
        mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv + "/" + maxDecoLevel;
        if (mainCastleCurrLv == 0)
        {
            mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleLvText.text = GetMaxLevelText();
        }
        
    }

    /// <summary>
    /// Formats the popout with the cached castle level, so it must run after initMainCastle has
    /// reloaded mainCastleCurrLv.
    /// </summary>
    public void creatCastleUpgradePopout()
    {
        string titleTxt = SDGameManager.T("TITLE_CASTLE_UPGRADE");
        string messageTxt = string.Format(SDGameManager.T("MSG_CASTLE_UPGRADE"), mainCastleCurrLv);
        SLPopoutController.CreateForgeUnlockPopoutAlert(titleTxt, messageTxt, 903, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel);
    }

    public void creatKnightMaxNumAddPopout()
    {
        string titleTxt = SDGameManager.T("");
        string messageTxt = SDGameManager.T("MSG_KNIGHT_NUM_ADD");
        SLPopoutController.CreateForgeUnlockPopoutAlert(titleTxt, messageTxt, 902, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel);
    }

    /// <summary>
    /// Shared popout that building handlers raise when a building reaches one of its own milestone
    /// levels. The handlers create it after initMainCastle has raised any castle popouts.
    /// </summary>
    public void creatNewCareerOrLevelPopout()
    {
        string titleTxt = SDGameManager.T("TITLE_BUILDING_UPGRADE");
        string messageTxt = SDGameManager.T("MSG_BUILDING_UPGRADE");
        SLPopoutController.CreateForgeUnlockPopoutAlert(titleTxt, messageTxt, 905, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel);
    }

    /// <summary>
    /// At or above the cap, the bar is drawn full and the exp label is cleared, since there is no
    /// next level to measure. Otherwise the float cast makes the division fractional: 150 of 600
    /// exp gives 0.25, scaling the fill to a quarter of its width. The required exp read here must
    /// be positive for the ratio to be meaningful.
    /// </summary>
    public void refreshProgressBar()
    {
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleForeImg.transform.localScale = new Vector3(1, 1, 1);
            mainCastleExpText.text = string.Empty;
            return;
        }
        int currExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelCurrExp();
        int reqExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();
        mainCastleExpText.text = currExp + "/" + reqExp;

        float ratio = (float)currExp / reqExp;
        mainCastleForeImg.transform.localScale = new Vector3(ratio, 1, 1);
    }

    public void resetScollViewPosition()
    {
    }

    /// <summary>
    /// Debug helper that raises each of the nine buildings by one level through SDDataManager
    /// directly. It skips the coin cost and the castle-level gate that the tap handlers enforce,
    /// then refreshes the panel so the cached levels and prices match the stored ones.
    /// </summary>
    public void DBUG_Add_All_Level1()
    {
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
        PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();

        initDecoration();
    }

    public void DBUG_Add_All_Level10()
    {
        // Runs ten rounds of the same nine upgrade calls, 90 calls in all, with a single refresh
        // after the loop.
        for (int i = 0; i < 10; i++)
        {
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
        }
        initDecoration();
    }

    /// <summary>
    /// Reloads the wall level, computes the next price from it and redraws both labels. The level
    /// label shows LV.x/30 unless the wall is unbuilt; the price label shows the formatted price
    /// unless the wall is at the cap, where MAX replaces it. At level 0 the price shown is the cost
    /// of level 1, once castleUpgradePricePerLevel.
    /// </summary>
    public void initWall()
    {
        wallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoWallLv();
        wallUpgradePrice = getUpgradePriceByLv(wallCurrLv);
        wallLvText.text = SDGameManager.T("LV.") + wallCurrLv + "/" + maxDecoLevel;
        if (wallCurrLv == 0)
        {
            wallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
        wallUpgradeText.text = BigNumber.getBigNumber(wallUpgradePrice) + string.Empty;
        if (wallCurrLv >= maxDecoLevel)
        {
            wallUpgradeText.text = GetMaxLevelText();
        }
    }

    //點建造牆壁
    public void wallUpgradeBtnTapped()
    {
        // The cap check runs first, so a maxed wall shows the max-level message and never reaches
        // the coin or castle checks.
        if (wallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        // The price comes from the last initWall. A coin shortage is reported before the castle
        // gate is tested.
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= wallUpgradePrice)
        {
            // The wall may rise only while it is strictly below the castle level. With the castle
            // at 5, a wall at 4 can go to 5, but a wall at 5 gets the upgrade-castle message.
            if (wallCurrLv < mainCastleCurrLv)
            {
                // Coins are taken before the level is persisted. initWall then rereads the level
                // from SDDataManager, replacing the local increment, so the milestone test below
                // uses the stored value.
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-wallUpgradePrice);
                wallCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
                initWall();
                // Runs after the persisted upgrade so the unlock check sees the new level.
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                
                // Runs after every building upgrade, so any castle level change it caused raises
                // its popouts before the building's own milestone popout is created.
                initMainCastle();
                //如果主城有升級，等主城升級窗出來才出來
                if (wallCurrLv == 5 || wallCurrLv == 13 || wallCurrLv == 20 || wallCurrLv == 25 || wallCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				// The effect plays on this building's entry in upgradeImgs after every successful
				// upgrade, whether or not a milestone was reached.
				showUpgradeAnim(SDConstants.BuildingType.Wall);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    /// <summary>
    /// Same refresh as initWall. Here the max check precedes the zero check, but the two touch
    /// different labels, so the order has no effect.
    /// </summary>
    public void initGarden()
    {
        gardenCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv();
        gardenUpgradePrice = getUpgradePriceByLv(gardenCurrLv);
        gardenLvText.text = SDGameManager.T("LV.") + gardenCurrLv + "/" + maxDecoLevel;
        gardenUpgradeText.text = BigNumber.getBigNumber(gardenUpgradePrice) + string.Empty;
        if (gardenCurrLv >= maxDecoLevel)
        {
            gardenUpgradeText.text = GetMaxLevelText();
        }
        if (gardenCurrLv == 0)
        {
            gardenLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler: cap, coins, castle gate, then spend, persist, reload, unlock
    /// check and castle check.
    /// </summary>
    public void gardenUpgradeBtnTapped()
    {
        if (gardenCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= gardenUpgradePrice)
        {
            if (gardenCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-gardenUpgradePrice);
                gardenCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
                initGarden();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();


                initMainCastle();
                // Garden milestones are 20, 23, 26, 29 and 30, matched against the reloaded level.
                if (gardenCurrLv == 20 || gardenCurrLv == 23 || gardenCurrLv == 26 || gardenCurrLv == 29 || gardenCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.Garden);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initCongressHall()
    {
        congressHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv();
        congressHallUpgradePrice = getUpgradePriceByLv(congressHallCurrLv);
        congressHallLvText.text = SDGameManager.T("LV.") + congressHallCurrLv + "/" + maxDecoLevel;
        congressHallUpgradeText.text = BigNumber.getBigNumber(congressHallUpgradePrice) + string.Empty;
        if (congressHallCurrLv >= maxDecoLevel)
        {
            congressHallUpgradeText.text = GetMaxLevelText();
        }
        if (congressHallCurrLv == 0)
        {
            congressHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the congress hall's cached level and price.
    /// </summary>
    public void congressHallUpgradeBtnTapped()
    {
        if (congressHallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= congressHallUpgradePrice)
        {
            if (congressHallCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-congressHallUpgradePrice);
                congressHallCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
                initCongressHall();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Congress hall milestones match the garden's: 20, 23, 26, 29 and 30.
                if (congressHallCurrLv == 20 || congressHallCurrLv == 23 || congressHallCurrLv == 26 || congressHallCurrLv == 29 || congressHallCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.CongressHall);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initKnightResidence()
    {
        knightResidenceCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv();
        knightResidenceUpgradePrice = getUpgradePriceByLv(knightResidenceCurrLv);
        knightResidenceLvText.text = SDGameManager.T("LV.") + knightResidenceCurrLv + "/" + maxDecoLevel;
        knightResidenceUpgradeText.text = BigNumber.getBigNumber(knightResidenceUpgradePrice) + string.Empty;
        if (knightResidenceCurrLv >= maxDecoLevel)
        {
            knightResidenceUpgradeText.text = GetMaxLevelText();
        }
        if (knightResidenceCurrLv == 0)
        {
            knightResidenceLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the knight residence's cached level and price.
    /// </summary>
    public void knightResidenceUpgradeBtnTapped()
    {
        if (knightResidenceCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= knightResidenceUpgradePrice)
        {
            if (knightResidenceCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-knightResidenceUpgradePrice);
                knightResidenceCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
                initKnightResidence();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Knight residence milestones are 15, 20, 24, 28 and 30.
                if (knightResidenceCurrLv == 15 || knightResidenceCurrLv == 20 ||knightResidenceCurrLv == 24 ||knightResidenceCurrLv == 28 || knightResidenceCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }

				showUpgradeAnim(SDConstants.BuildingType.KnightResidence);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initKnightRestaurant()
    {
        knightRestaurantCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv();
        knightRestaurantUpgradePrice = getUpgradePriceByLv(knightRestaurantCurrLv);
        knightRestaurantLvText.text = SDGameManager.T("LV.") + knightRestaurantCurrLv + "/" + maxDecoLevel;
        knightRestaurantUpgradeText.text = BigNumber.getBigNumber(knightRestaurantUpgradePrice) + string.Empty;
        if (knightRestaurantCurrLv >= maxDecoLevel)
        {
            knightRestaurantUpgradeText.text = GetMaxLevelText();
        }
        if (knightRestaurantCurrLv == 0)
        {
            knightRestaurantLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the knight restaurant's cached level and price.
    /// </summary>
    public void knightRestaurantUpgradeBtnTapped()
    {
        if (knightRestaurantCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= knightRestaurantUpgradePrice)
        {
            if (knightRestaurantCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-knightRestaurantUpgradePrice);
                knightRestaurantCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
                initKnightRestaurant();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Knight restaurant milestones are 5, 11, 21 and 25; reaching the cap of 30 raises
                // no milestone popout here.
                if (knightRestaurantCurrLv == 5 || knightRestaurantCurrLv == 11 || knightRestaurantCurrLv == 21 || knightRestaurantCurrLv == 25)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.KnightRestaurant);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initAltar()
    {
        altarCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv();
        altarUpgradePrice = getUpgradePriceByLv(altarCurrLv);
        altarLvText.text = SDGameManager.T("LV.") + altarCurrLv + "/" + maxDecoLevel;
        altarUpgradeText.text = BigNumber.getBigNumber(altarUpgradePrice) + string.Empty;
        if (altarCurrLv >= maxDecoLevel)
        {
            altarUpgradeText.text = GetMaxLevelText();
        }
        if (altarCurrLv == 0)
        {
            altarLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the altar's cached level and price.
    /// </summary>
    public void altarUpgradeBtnTapped()
    {
        if (altarCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= altarUpgradePrice)
        {
            if (altarCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-altarUpgradePrice);
                altarCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
                initAltar();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Altar milestones are 7, 15, 20, 23 and 30.
                if (altarCurrLv == 7 || altarCurrLv == 15 || altarCurrLv == 20 || altarCurrLv == 23 || altarCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.Altar);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initStable()
    {
        stableCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoStableLv();
        stableUpgradePrice = getUpgradePriceByLv(stableCurrLv);
        stableLvText.text = SDGameManager.T("LV.") + stableCurrLv + "/" + maxDecoLevel;
        stableUpgradeText.text = BigNumber.getBigNumber(stableUpgradePrice) + string.Empty;
        if (stableCurrLv >= maxDecoLevel)
        {
            stableUpgradeText.text = GetMaxLevelText();
        }
        if (stableCurrLv == 0)
        {
            stableLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the stable's cached level and price.
    /// </summary>
    public void stableUpgradeBtnTapped()
    {
        if (stableCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= stableUpgradePrice)
        {
            if (stableCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-stableUpgradePrice);
                stableCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
                initStable();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Stable milestones are 12, 17, 22, 27 and 30.
                if (stableCurrLv == 12 || stableCurrLv == 17 || stableCurrLv == 22 || stableCurrLv == 27 || stableCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.Stable);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    public void initUtilityRoom()
    {
        utilityRoomCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv();
        utilityRoomUpgradePrice = getUpgradePriceByLv(utilityRoomCurrLv);
        utilityRoomLvText.text = SDGameManager.T("LV.") + utilityRoomCurrLv + "/" + maxDecoLevel;
        utilityRoomUpgradeText.text = BigNumber.getBigNumber(utilityRoomUpgradePrice) + string.Empty;
        if (utilityRoomCurrLv >= maxDecoLevel)
        {
            utilityRoomUpgradeText.text = GetMaxLevelText();
        }
        if (utilityRoomCurrLv == 0)
        {
            utilityRoomLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the utility room's cached level and price.
    /// </summary>
    public void utilityRoomUpgradeBtnTapped()
    {
        if (utilityRoomCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= utilityRoomUpgradePrice)
        {
            if (utilityRoomCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-utilityRoomUpgradePrice);
                utilityRoomCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
                initUtilityRoom();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Utility room milestones are 12, 15, 25, 28 and 30.
                if (utilityRoomCurrLv == 12 || utilityRoomCurrLv == 15 || utilityRoomCurrLv == 25 || utilityRoomCurrLv == 28 || utilityRoomCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.UtilityRoom);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }
	
	
	public void initMageHall()
    {
        mageHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv();
        mageHallUpgradePrice = getUpgradePriceByLv(mageHallCurrLv);
        mageHallLvText.text = SDGameManager.T("LV.") + mageHallCurrLv + "/" + maxDecoLevel;
        mageHallUpgradeText.text = BigNumber.getBigNumber(mageHallUpgradePrice) + string.Empty;
        if (mageHallCurrLv >= maxDecoLevel)
        {
            mageHallUpgradeText.text = GetMaxLevelText();
        }
        if (mageHallCurrLv == 0)
        {
            mageHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler, using the mage hall's cached level and price.
    /// </summary>
    public void mageHallUpgradeBtnTapped()
    {
        if (mageHallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= mageHallUpgradePrice)
        {
            if (mageHallCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-mageHallUpgradePrice);
                mageHallCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
                initMageHall();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
                // Mage hall milestones are 10, 15, 20, 25 and 30, every fifth level from 10.
                if (mageHallCurrLv == 10 || mageHallCurrLv == 15 || mageHallCurrLv == 20 || mageHallCurrLv == 25 || mageHallCurrLv == 30)
                {
                    creatNewCareerOrLevelPopout();
                }
				showUpgradeAnim(SDConstants.BuildingType.MageHall);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }

    /// <summary>
    /// Same refresh pattern as the other buildings, reading the theater level through
    /// getDecoTheaterLv.
    /// </summary>
    public void initTheater()
    {
        theaterCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv();
        theaterUpgradePrice = getUpgradePriceByLv(theaterCurrLv);
        theaterLvText.text = SDGameManager.T("LV.") + theaterCurrLv + "/" + maxDecoLevel;
        theaterUpgradeText.text = BigNumber.getBigNumber(theaterUpgradePrice) + string.Empty;
        if (theaterCurrLv >= maxDecoLevel)
        {
            theaterUpgradeText.text = GetMaxLevelText();
        }
        if (theaterCurrLv == 0)
        {
            theaterLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Follows the shared upgrade flow but raises no milestone popout after initMainCastle; only
    /// the upgrade effect plays.
    /// </summary>
    public void theaterUpgradeBtnTapped()
    {
        if (theaterCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= theaterUpgradePrice)
        {
            if (theaterCurrLv < mainCastleCurrLv)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-theaterUpgradePrice);
                theaterCurrLv++;

                PersistentSingleton<SDDataManager>.Instance.upgradeDecoTheaterLv();
                initTheater();
                PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();

                initMainCastle();
				showUpgradeAnim(SDConstants.BuildingType.Theater);
            }
            else
            {
                createUpgradeCastlePopoutMessage();
            }
        }
        else
        {
            createNoCoinPopoutMessage();
        }
    }
		
		

    /// <summary>
    /// Price grows with the square of the next level: going from lv to lv+1 costs (lv+1)*(lv+1)
    /// times SDConstants.castleUpgradePricePerLevel. Example: level 0 costs 1 unit of that
    /// constant, level 4 costs 25 units and level 29 costs 900 units.
    /// </summary>
    public int getUpgradePriceByLv(int lv)
    {
        return (lv + 1) * (lv + 1) * SDConstants.castleUpgradePricePerLevel;
    }

    /// <summary>
    /// If the panel was opened from the knight manager panel, that panel is rebuilt and the flag is
    /// cleared so a later close does not rebuild it again. The home scene refresh is skipped when
    /// no scene is assigned, and the panel then fades out.
    /// </summary>
    public void closeBtnTapped()
    {
        if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel)
        {
            knightManagePanel.knightsInit(true);
            PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
        }


        if (homeScene != null)
        {
            homeScene.refreshHomeInfo();
        }
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }

    public void createUpgradeCastlePopoutMessage()
    {
        // Asks for the castle level one above the cached value, which a building sitting at the
        // castle level would need. Example: castle level 4 produces a request for level 5.
        string hintText = string.Format(SDGameManager.T("UpgradeGuildFirst"), mainCastleCurrLv + 1);
        SLPopoutController.CreatePopoutMessage(hintText, 904);
    }

    public void createMaxLevelPopoutMessage()
    {
        string hintText = SDGameManager.T("MAXLevel");
        SLPopoutController.CreatePopoutMessage(hintText, 905);
    }

    public void createNoCoinPopoutMessage()
    {
        string hintText = SDGameManager.T("CoinsNotEnough");
        SLPopoutController.CreatePopoutMessage(hintText, 906);
    }

	/// <summary>
	/// Casts the building type to int to pick the effect anchor; an enum value at or beyond the
	/// array length throws IndexOutOfRangeException.
	/// </summary>
	public void showUpgradeAnim(SDConstants.BuildingType type)
    {
		PersistentSingleton<UIEffectManager>.Instance.showUpgradeEffect(upgradeImgs[(int)type]);
    }
}
