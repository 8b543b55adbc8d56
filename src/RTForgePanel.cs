/*
 * Runs the forge hub: it shows the player's forge level, the coin and gem price of buying the next
 * level, and the experience bar. It also opens RTForgeMaterial for one of four item types.
 * initForgePanel reloads all of this from the data manager, and IEAddExpAnim calls it again after
 * tweening the bar. Forging in RTForgeMaterial and buying a level here both end in IEAddExpAnim,
 * so the bar and prices follow stored experience.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTForgePanel : MonoBehaviour
{
    public Text forgeLevel;
    public Text forgeTitleText;
    public Text forgeUpgradeCoinNum;
    public Text forgeUpgradeGemNum;
    public Text forgeSwordLevel;
    public Text forgeArmorLevel;
    public Text forgeStoneLevel;
    public Text forgePotionLevel;

    int forgeLv;
    int forgeUpgradeCoin;
    int forgeUpgradeGem;

    /// <summary>
    /// Duration in seconds of the bar tween and of the wait before the panel is reloaded.
    /// </summary>
    public float EVERY_LEVEL_UP_TIME = 0.5f;

    public Transform forgeUpgradePanel;
    public Transform forgeMaterialLayer;
    public SDEquipSelect equipSelect;
    public RTBagPanel bagPanel;
    public Image[] typeBtnImages;
    public Button[] typeBtns;
    public Text expText;
    public Image expForeImg;
    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;
    public SLPlayerInfoController playerInfoController;
    public RTReddotForge redDotController;


    // Use this for initialization
    void Start () {
        
    }

    /// <summary>
    /// Sets the tut_forge flag before starting the tutorial, so it shows only on the first open.
    /// </summary>
    public void checkTut()
    {
        if(PlayerPrefs.GetInt("tut_forge", 0) == 0)
        {
            PlayerPrefs.SetInt("tut_forge", 1);
            popoutIntro.StartTut(tutsManager.tut_forge);
        }
    }

    /// <summary>
    /// Level 10 or more is treated as the cap: the upgrade panel is hidden and refreshProgressBar
    /// shows the max label.
    /// </summary>
    public void initForgePanel()
    {
        checkTut();
        forgeLv = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();

        if (forgeLv >= 10)
        {
            forgeUpgradePanel.gameObject.SetActive(false);
        }
        else{
            forgeUpgradePanel.gameObject.SetActive(true);
        }

        // Each type button overwrites this again before opening the layer.
        forgeMaterialLayer.GetComponent<RTForgeMaterial>().forgeMaxLevel = forgeLv;

        this.forgeUpgradeCoin = getUpdgradeCoin();
        this.forgeUpgradeGem = getUpdgradeGem();


        this.forgeLevel.text = forgeLv + "";
        forgeUpgradeCoinNum.text = "" + BigNumber.getBigNumber( this.forgeUpgradeCoin);
        forgeUpgradeGemNum.text = "" + this.forgeUpgradeGem;

        this.refreshProgressBar( PersistentSingleton<SDDataManager>.Instance.getCurrentForgeLvExp() , PersistentSingleton<SDDataManager>.Instance.getNextForgeLvExp());
    }

    /// <summary>
    /// Price scales with both the missing experience and the level: missing 30 at level 3 costs 30
    /// × 10 × 3 = 900 coins.
    /// </summary>
    public int getUpdgradeCoin()
    {

        return PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp() * 10 * this.forgeLv;
    }

    /// <summary>
    /// Integer division happens before the multiply: missing 30 at level 3 gives 30 / 3 × 3 = 30
    /// gems, while missing 2 gives 0.
    /// </summary>
    public int getUpdgradeGem()
    {

        return PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp() / 3 * this.forgeLv;
    }

    /// <summary>
    /// Opens the forge type the red-dot controller flagged, or the weapon forge when no red dot is
    /// shown.
    /// </summary>
    public void forgeMaterialEnoughBtnTapped()
    {
        if (this.redDotController.isShowRedDot)
        {
            if (this.redDotController.forgeType == SDConstants.ForgeType.Handheld)
            {
                forgeHandheldBtnTapped();
            }
            else if (this.redDotController.forgeType == SDConstants.ForgeType.Armor)
            {
                forgeArmorBtnTapped();
            }
            else if (this.redDotController.forgeType == SDConstants.ForgeType.Stone)
            {
                forgeStoneBtnTapped();
            }
            else if (this.redDotController.forgeType == SDConstants.ForgeType.Potion)
            {
                forgePotionBtnTapped();
            }
        }
        else
        {
            forgeHandheldBtnTapped();
        }
    }

    /// <summary>
    /// Each type handler sets the title, shows the material layer, gives it the level cap and type,
    /// initialises it and highlights the matching tab, index 0 to 3.
    /// </summary>
    public void forgeHandheldBtnTapped()
    {
        this.forgeTitleText.text = SDGameManager.T("ForgeWeapon");
        forgeMaterialLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeMaterialLayer);

        RTForgeMaterial fm = forgeMaterialLayer.GetComponent<RTForgeMaterial>();
        fm.forgeMaxLevel = forgeLv;
        fm.forgeType = SDConstants.ForgeType.Handheld;
        fm.initForgeMaterialPanel();

        setTypeBtnActived(0);
    }

    public void forgeArmorBtnTapped()
    {
        this.forgeTitleText.text = SDGameManager.T("ForgeAmor");

        forgeMaterialLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeMaterialLayer);

        RTForgeMaterial fm = forgeMaterialLayer.GetComponent<RTForgeMaterial>();
        fm.forgeMaxLevel = forgeLv;
        fm.forgeType = SDConstants.ForgeType.Armor;
        fm.initForgeMaterialPanel();

        setTypeBtnActived(1);
    }

    public void forgeStoneBtnTapped()
    {
        this.forgeTitleText.text = SDGameManager.T("ForgeRing");

        forgeMaterialLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeMaterialLayer);

        RTForgeMaterial fm = forgeMaterialLayer.GetComponent<RTForgeMaterial>();
        fm.forgeMaxLevel = forgeLv;
        fm.forgeType = SDConstants.ForgeType.Stone;
        fm.initForgeMaterialPanel();

        setTypeBtnActived(2);

    }

    public void forgePotionBtnTapped()
    {
        this.forgeTitleText.text = SDGameManager.T("ForgePotion");

        forgeMaterialLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeMaterialLayer);

        RTForgeMaterial fm = forgeMaterialLayer.GetComponent<RTForgeMaterial>();
        // Potion recipes are capped at level 5 regardless of the forge level.
        fm.forgeMaxLevel = Mathf.Min(5 , forgeLv);
        fm.forgeType = SDConstants.ForgeType.Potion;
        fm.initForgeMaterialPanel();

        setTypeBtnActived(3);
    }


    /// <summary>
    /// The selected tab gets sprite 1 and its Button disabled so it cannot be tapped again; the
    /// others get sprite 0 and stay enabled. typeBtns must be at least as long as typeBtnImages.
    /// </summary>
    public void setTypeBtnActived(int index)
    {
        for(int i = 0 ; i < this.typeBtnImages.Length ; i++)
        {
            if(i == index)
            {
                this.typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[1];
                this.typeBtns[i].enabled = false;
            }
            else
            {
                this.typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[0];
                this.typeBtns[i].enabled = true;
            }
        }
    }



    /// <summary>
    /// Prices come from the values cached by initForgePanel. On confirm, coins are checked first: a
    /// coin shortfall only shows a message, while a gem shortfall with enough coins also opens the
    /// store. Paying adds exactly the missing experience, which takes the forge to the next level.
    /// </summary>
    public void upgradeBtnTapped()
    {
        string message = string.Format(SDGameManager.T("UpgradeForgeNowPriceText"), this.forgeUpgradeCoin, this.forgeUpgradeGem);
        SLPopoutController.CreatePopoutAlert(string.Empty, message, 901, true,SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(SLPopoutController popoutController, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.forgeUpgradeCoin && PersistentSingleton<SDDataManager>.Instance.GetGem() >= this.forgeUpgradeGem)
                {
                    PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-this.forgeUpgradeCoin);
                    PersistentSingleton<SDDataManager>.Instance.ChangeGem(-this.forgeUpgradeGem);
                    //增加熔炼经验
                    PersistentSingleton<SDDataManager>.Instance.addForgeExp(PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp());
                    StartCoroutine(IEAddExpAnim());
                }
                else
                {
                    string content = "";
                    if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < this.forgeUpgradeCoin)
                    {
                        content = SDGameManager.T("CoinsNotEnough");
                    }
                    else
                    {
                        content = SDGameManager.T("DiamondNotEnough");
                        this.playerInfoController.inPurchaseStoreBtnTapped();
                    }
                    SLPopoutController.CreatePopoutMessage(content, 901, null);
                }
            }
        }, "con");

    }

    public void addForgeExp()
    {
        StartCoroutine(IEAddExpAnim());
    }


    /// <summary>
    /// Compares the new experience ratio with the bar's current x scale. A larger ratio means the
    /// level stayed the same, so the bar grows to it. Otherwise the bar fills to 1, a success
    /// message follows, and initForgePanel sets the real ratio. Example: with the bar at 0.4, a new
    /// ratio of 0.7 grows the bar, while 0.1 fills it and then resets it. An equal ratio also takes
    /// the second branch.
    /// </summary>
    public IEnumerator IEAddExpAnim()
    {
        float originScaleX = this.expForeImg.transform.localScale.x;

        float scale = (float)PersistentSingleton<SDDataManager>.Instance.getCurrentForgeLvExp() / (float)PersistentSingleton<SDDataManager>.Instance.getNextForgeLvExp();

        if(scale > originScaleX)
        {
            this.expForeImg.transform.DOScale(new Vector3(scale, 1, 1), EVERY_LEVEL_UP_TIME);
            yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
            this.initForgePanel();
        }
        else
        {
            this.expForeImg.transform.DOScale(new Vector3(1, 1, 1), EVERY_LEVEL_UP_TIME);
            yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
            this.initForgePanel();

            string message = SDGameManager.T("UpgradeSuccess");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
        }
    }

    /// <summary>
    /// Bar width is exp / nextLvExp as the x scale, e.g. 30 of 120 gives 0.25; at level 10 or more
    /// the bar is full and labelled max.
    /// </summary>
    public void refreshProgressBar(int exp, int nextLvExp)
    {
        if(forgeLv >= 10)
        {
            this.expText.text = SDGameManager.T("MAXLevel");
            this.expForeImg.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            this.expText.text = exp + "/" + nextLvExp;
            float scale = (float)exp / (float)nextLvExp;
            this.expForeImg.transform.localScale = new Vector3(scale, 1, 1);
        }
    }

    /// <summary>
    /// Refreshes the red dot, then reinitialises the equip-select and bag panels only if they are
    /// open, so their contents are rebuilt after forging.
    /// </summary>
    public void closeBtnTapped()
    {
        redDotController.CheckRedDot();
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);

        if(equipSelect != null && equipSelect.gameObject.activeSelf)
        {
            equipSelect.InitEquipSelectPanel();
        }

        if (bagPanel != null && bagPanel.gameObject.activeSelf)
        {
            bagPanel.initQuickSellBtn();
            bagPanel.initBagPanel();
        }
    }
}
