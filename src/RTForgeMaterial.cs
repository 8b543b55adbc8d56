/*
 * Drives the forging screen for one forge type. It looks up the recipe for the chosen level in the
 * forgeMaterial table and splits it into up to four id/amount slots. It then fills each slot's
 * icon, name, required count and owned count from the material table. The level buttons move
 * forgeLevel between 1 and forgeMaxLevel and re-run setMaterialReq and then updateMaterialState,
 * in that order, because the display reads the slot fields the parser writes. The produce buttons
 * check materials and bag space, play a timed coroutine, consume the materials, open a success
 * layer, grant forge experience and ask RTForgePanel to animate its experience bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RTForgeMaterial : MonoBehaviour
{
    /// <summary>
    /// Together with forgeLevel, selects the recipe row in the forgeMaterial table; RTForgePanel
    /// sets it before calling initForgeMaterialPanel.
    /// </summary>
    public SDConstants.ForgeType forgeType;
    /// <summary>
    /// Highest level the player may pick here; RTForgePanel sets it from the forge level, capped at
    /// 5 for potions.
    /// </summary>
    public int forgeMaxLevel;
    /// <summary>
    /// Currently selected level, kept within 1..forgeMaxLevel by the level buttons.
    /// </summary>
    public int forgeLevel;
    public Text forgeMaxLevelText;
    public Text forgeLevelText;

    /// <summary>
    /// Slot 1 material id and required amount per forge, both written by parseMaterials; slots 2 to
    /// 4 follow the same pattern.
    /// </summary>
    public int materialId1;
    public int materialReqNum1;
    public Image materialImg1;
    public Text materialReqNumText1;
    public Text materialOwnNumText1;
    public Text materialNameText1;

    public int materialId2;
    public int materialReqNum2;
    public Image materialImg2;
    public Text materialReqNumText2;
    public Text materialOwnNumText2;
    public Text materialNameText2;

    public int materialId3;
    public int materialReqNum3;
    public Image materialImg3;
    public Text materialReqNumText3;
    public Text materialOwnNumText3;
    public Text materialNameText3;

    /// <summary>
    /// Slot 4 is optional: parseMaterials resets it to 0 before parsing, and an id of 0 hides the
    /// slot in updateMaterial4State.
    /// </summary>
    public int materialId4;
    public int materialReqNum4;
    public Image materialImg4;
    public Text materialReqNumText4;
    public Text materialOwnNumText4;
    public Text materialNameText4;

    public Transform forgeSuccessLayer;
    public Transform forgeTenSuccessLayer;

    /// <summary>
    /// Raw recipe text from the materials column, in the form id:amount|id:amount|..., for example
    /// "5:3|7:2|9:1".
    /// </summary>
    string forgeMaterialStr;

    /// <summary>
    /// Container of the slot 4 widgets, hidden or shown as a whole.
    /// </summary>
    public Transform material4Trans;

    public Transform bagPanel;
    public Transform forgePanel;
    public Transform forgeAnimPanel;
    public Transform forgeAnim;

    // Use this for initialization
    void Start () {
       
    }

    /// <summary>
    /// Opens at the highest allowed level, so forgeMaxLevel and forgeType must already be set; the
    /// recipe is parsed before the slots are drawn because drawing reads the parsed slot fields.
    /// </summary>
    public void initForgeMaterialPanel()
    {
        this.forgeLevel = this.forgeMaxLevel;

        this.setMaterialReq();
        this.updateMaterialState();

        this.forgeMaxLevelText.text = SDGameManager.T("ForgingLevel") + this.forgeMaxLevel;
        this.forgeLevelText.text = "" + this.forgeLevel;
    }


    public void setMaterialReq()
    {
        // Scans rows in order and keeps the first one matching both level and type; if none
        // matches, forgeMaterialStr keeps its previous value and parseMaterials re-parses that.
        List<Dictionary<string, string>> cvsDatas1 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeMaterial");
        for (int i = 0; i < cvsDatas1.Count; i++)
        {
            Dictionary<string, string> eachData = cvsDatas1[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["level"]) == this.forgeLevel && PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["type"]) == (int)this.forgeType)
            {
                this.forgeMaterialStr = eachData["materials"];
                break;
            }
        }
        this.parseMaterials();
    }



    /// <summary>
    /// Each slot re-reads the material table and the owned count, so this also refreshes the
    /// display after materials are consumed.
    /// </summary>
    public void updateMaterialState()
    {
        this.updateMaterial1State();
        this.updateMaterial2State();
        this.updateMaterial3State();
        this.updateMaterial4State();
    }


    /// <summary>
    /// Finds the slot's row in the material table by id; if no row matches, the slot widgets keep
    /// what they showed before. The owned count is coloured by getTextColor against the
    /// requirement, e.g. owning 2 of a required 3 shows 2 in red.
    /// </summary>
    public void updateMaterial1State()
    {
        List<Dictionary<string, string>> cvsDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < cvsDatas.Count; i++)
        {
            Dictionary<string, string> eachData = cvsDatas[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["id"]) == this.materialId1)
            {
                this.materialImg1.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + this.materialId1);
                int materialNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId1);
                this.materialReqNumText1.text = "X" + this.materialReqNum1;
                this.materialOwnNumText1.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum1,materialNum));
                this.materialNameText1.text = SDGameManager.T(eachData["name"]);
                break;
            }
        }
    }

    public void createMaterial1DropHint()
    {
        createMaterialDropHint(materialId1);
    }

    public void createMaterial2DropHint()
    {
        createMaterialDropHint(materialId2);
    }

    public void createMaterial3DropHint()
    {
        createMaterialDropHint(materialId3);
    }

    /// <summary>
    /// Shows a popup with the material's drop level range from the minLV and maxLV columns; an id
    /// with no row falls back to 1..10, and a minLV of 0 is shown as 1.
    /// </summary>
    public void createMaterialDropHint(int id)
    {
        string content = SDGameManager.T("");

        int minlv = 1;
        int maxlv = 10;
        List<Dictionary<string, string>> cvsDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < cvsDatas.Count; i++)
        {
            Dictionary<string, string> eachData = cvsDatas[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["id"]) == id)
            {
                minlv = PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["minLV"]);
                maxlv = PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["maxLV"]);
                break;
            }
        }
        if(minlv == 0)
        {
            minlv = 1;
        }

        content = string.Format( SDGameManager.T("MATERIAL_DROP_HINT"), minlv , maxlv);
        SLPopoutController.CreatePopoutMessage(content, 901, null);
    }


    public void updateMaterial2State()
    {
        List<Dictionary<string, string>> cvsDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < cvsDatas.Count; i++)
        {
            Dictionary<string, string> eachData = cvsDatas[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["id"]) == this.materialId2)
            {
                this.materialImg2.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + this.materialId2);
                int materialNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId2);
                this.materialReqNumText2.text = "X" + this.materialReqNum2;
                this.materialOwnNumText2.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum2, materialNum));
                this.materialNameText2.text = SDGameManager.T(eachData["name"]);
                break;
            }
        }
    }

    public void updateMaterial3State()
    {
        List<Dictionary<string, string>> cvsDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < cvsDatas.Count; i++)
        {
            Dictionary<string, string> eachData = cvsDatas[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["id"]) == this.materialId3)
            {
                this.materialImg3.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + this.materialId3);
                int materialNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId3);
                this.materialReqNumText3.text = "X" + this.materialReqNum3;
                this.materialOwnNumText3.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum3, materialNum));
                this.materialNameText3.text = SDGameManager.T(eachData["name"]);
                break;
            }
        }

    }

    /// <summary>
    /// Unlike slots 1 to 3, this slot first checks for an empty id: 0 hides the widgets and skips
    /// the table lookup.
    /// </summary>
    public void updateMaterial4State()
    {
        if (this.materialId4 == 0)
        {
            this.material4Trans.gameObject.SetActive(false);
        }
        else
        {
            this.material4Trans.gameObject.SetActive(true);

            List<Dictionary<string, string>> cvsDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
            for (int i = 0; i < cvsDatas.Count; i++)
            {
                Dictionary<string, string> eachData = cvsDatas[i];
                if (PersistentSingleton<SDDataManager>.Instance.getInteger(eachData["id"]) == this.materialId4)
                {
                    this.materialImg4.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + this.materialId4);
                    int materialNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId4);
                    this.materialReqNumText4.text = "X" + this.materialReqNum4;
                    this.materialOwnNumText4.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum4, materialNum));
                    this.materialNameText4.text = SDGameManager.T(eachData["name"]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns num2 wrapped in a rich-text colour tag: #68C26CFF when num2 &gt;= num1 and #FF0000FF
    /// when it is short. For example, num1 3 and num2 5 give 5 - 3 = 2 &gt;= 0, so the first colour
    /// is used.
    /// </summary>
    public string getTextColor(int num1, int num2)
    {
        string str = "";
        if (num2 - num1 >= 0)
        {
            str = "<color=#68C26CFF>" + num2 + "</color>";
        }
        else
        {
            str = "<color=#FF0000FF>" + num2 + "</color>";
        }
        return str;
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }

    /// <summary>
    /// Lowering stops at level 1 with a popup; each step re-parses the recipe for the new level and
    /// redraws the slots.
    /// </summary>
    public void forgeLevelReduceBtnTapped()
    {
        if(this.forgeLevel > 1)
        {
            this.forgeLevel--;
            this.forgeLevelText.text = "" + this.forgeLevel;
            this.setMaterialReq();
            this.updateMaterialState();
        }
        else
        {
            string content = SDGameManager.T("MinForgeLevel");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        }
    }


    /// <summary>
    /// Mirror of the reduce button, bounded above by forgeMaxLevel.
    /// </summary>
    public void forgeLevelAddBtnTapped()
    {
        if (this.forgeLevel < this.forgeMaxLevel)
        {
            this.forgeLevel++;
            this.forgeLevelText.text = "" + this.forgeLevel;
            this.setMaterialReq();
            this.updateMaterialState();
        }
        else
        {
            string content = SDGameManager.T("MAXForgeLevel");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        }
    }

    /// <summary>
    /// Materials are checked first, then bag space. Only when both pass is an analytics event
    /// logged and the animation started; a full bag instead offers to open the bag panel.
    /// </summary>
    public void produceBtnTapped()
    {
        if (this.checkMaterialEnough())
        {
            if(checkBagUpToMaxNum() == false)
            {
                Umeng.Analytics.Event("forgeLevel" + this.forgeLevel, "" + this.forgeType);
                StartCoroutine(IEForgeOneAnim());
            }
            else
            {
                string content = SDGameManager.T("Inventory_Full_Rearrange");
                SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(SLPopoutController popoutController, SLPopoutController.PopoutWindowAlertActionType actionType) =>
               {
                   if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                   {
                        this.showBagBtnPanel();
                   }
               }, "con");
            }
        }
        else
        {
            string content = SDGameManager.T("ResourcesNotEnough");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        }
    }

    /// <summary>
    /// Plays the single-forge sequence: fade in, wait 0.2 s, play a sound, wait 1.4 s, fade out,
    /// wait 0.3 s. Materials are therefore taken about 1.9 s after the tap, not when the check
    /// passed. The success layer receives type and level before its init runs, and the slots are
    /// redrawn with the reduced counts. Then level × 1 experience is added.
    /// </summary>
    public IEnumerator IEForgeOneAnim()
    {
        forgeAnim.localScale = new Vector3(0.33f, 0.33f, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeAnimPanel);
        yield return new WaitForSeconds(0.2f);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(12);
        yield return new WaitForSeconds(1.4f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(forgeAnimPanel);
        yield return new WaitForSeconds(0.3f);
        consumeMaterial();
        forgeSuccessLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeSuccessLayer);

        RTForgeSuccess fs = forgeSuccessLayer.GetComponent<RTForgeSuccess>();
        fs.forgeType = this.forgeType;
        fs.forgeLevel = this.forgeLevel;
        fs.initForgeSuccessPanel();

        updateMaterialState();

        //增加熔炼经验
        PersistentSingleton<SDDataManager>.Instance.addForgeExp(getForgeSuccessExp(forgeLevel, 1));
        // Must come after addForgeExp on the data manager, since the bar animation reads the
        // updated experience totals.
        this.forgePanel.GetComponent<RTForgePanel>().addForgeExp();
    }

    public void produceTenBtnTapped()
    {
        if (this.checkMaterialEnough(true))
        {
            if (checkBagUpToMaxNum(true) == false)
            {
                Umeng.Analytics.Event("forgeTenLevel" + this.forgeLevel, "" + this.forgeType);
                StartCoroutine(IEForgeTenAnim());
            }
            else
            {
                string content = SDGameManager.T("Inventory_Full_Rearrange");
                SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController popoutController, SLPopoutController.PopoutWindowAlertActionType actionType) =>
                {
                    if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        this.showBagBtnPanel();
                    }
                }, "con");
            }
        }
        else
        {
            string content = SDGameManager.T("ResourcesNotEnough");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        }
    }

    /// <summary>
    /// Same flow as IEForgeOneAnim for ten forges, with a single 1.6 s wait and no sound; it
    /// consumes ten times each requirement and grants level × 10 experience.
    /// </summary>
    public IEnumerator IEForgeTenAnim()
    {
        forgeAnim.localScale = new Vector3(0.33f, 0.33f, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeAnimPanel);
        yield return new WaitForSeconds(1.6f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(forgeAnimPanel);
        yield return new WaitForSeconds(0.3f);
        consumeMaterial(true);
        forgeTenSuccessLayer.localScale = new Vector3(1, 1, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeTenSuccessLayer);

        RTForgeTenSuccess fs = forgeTenSuccessLayer.GetComponent<RTForgeTenSuccess>();
        fs.forgeType = this.forgeType;
        fs.forgeLevel = this.forgeLevel;
        fs.initForgeTenSuccessPanel();

        updateMaterialState();

        //增加熔炼经验
        PersistentSingleton<SDDataManager>.Instance.addForgeExp(getForgeSuccessExp(forgeLevel, 10));
        this.forgePanel.GetComponent<RTForgePanel>().addForgeExp();
    }

    /// <summary>
    /// Experience is level times the number of forges, e.g. level 4 forged ten times gives 40.
    /// </summary>
    public int getForgeSuccessExp(int forgeLevel, int forgeNum)
    {
        return forgeLevel * forgeNum;
    }

    /// <summary>
    /// Raises the bag canvas (210) above the forge panel (200) so the bag draws on top, then opens
    /// it on the handheld item list whatever the current forge type is.
    /// </summary>
    public void showBagBtnPanel()
    {
        this.forgePanel.GetComponent<Canvas>().sortingOrder = 200;
        this.bagPanel.GetComponent<Canvas>().sortingOrder = 210;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bagPanel);

        RTBagPanel bp = bagPanel.GetComponent<RTBagPanel>();
        bp.itemType = SDConstants.BagItemsType.Handheld;
        bp.resetScollViewPosition();
        bp.initQuickSellBtn();
        bp.initBagPanel();
    }

    /// <summary>
    /// Each requirement is multiplied by 1 or 10 and compared with the owned count, and all four
    /// comparisons must hold. An empty slot 4 has requirement 0, so it needs 0 owned.
    /// </summary>
    public bool checkMaterialEnough(bool isTen = false)
    {
        int tenCount = isTen ? 10 : 1;


        if (this.materialReqNum1 * tenCount <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId1) &&
            this.materialReqNum2 * tenCount <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId2) &&
            this.materialReqNum3 * tenCount <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId3) &&
            this.materialReqNum4 * tenCount <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId4))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns how many times the forge, or the ten-forge, could be repeated with current stock.
    /// For each slot it divides owned by requirement times count using integer division, then takes
    /// the minimum. A zero requirement yields 999999, so it never limits the result and no division
    /// by zero occurs. Example: owning 25 with requirement 2 and isTen gives 25 / 20 = 1.
    /// </summary>
    public int checkRepeatForgeNum(bool isTen = false)
    {
        int tenCount = isTen ? 10 : 1;
        int num1 = this.materialReqNum1 == 0 ? 999999 : PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId1) / (this.materialReqNum1 * tenCount);
        int num2 = this.materialReqNum2 == 0 ? 999999 : PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId2) / (this.materialReqNum2 * tenCount);
        int num3 = this.materialReqNum3 == 0 ? 999999 : PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId3) / (this.materialReqNum3 * tenCount);
        int num4 = this.materialReqNum4 == 0 ? 999999 : PersistentSingleton<SDDataManager>.Instance.getMaterialNum(this.materialId4) / (this.materialReqNum4 * tenCount);

        return Mathf.Min(num1, num2, num3, num4);
    }

    /// <summary>
    /// Asks the data manager whether the item list for this forge type is full, passing isTen
    /// through. A type matching none of the four branches returns false and counts as not full.
    /// </summary>
    public bool checkBagUpToMaxNum(bool isTen = false)
    {
        bool valid = false;

        if (this.forgeType == SDConstants.ForgeType.Handheld)
        {
            valid = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(isTen);
        }
        else if (this.forgeType == SDConstants.ForgeType.Armor)
        {
            valid = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(isTen);
        }
        else if (this.forgeType == SDConstants.ForgeType.Stone)
        {
            valid = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(isTen);
        }
        else if (this.forgeType == SDConstants.ForgeType.Potion)
        {
            valid = PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(isTen);
        }
        

        return valid;
    }


    /// <summary>
    /// Deducts each slot's requirement times 1 or 10; an empty slot 4 deducts 0. Only the animation
    /// coroutines call this, after the button handler's check.
    /// </summary>
    public void consumeMaterial(bool isTen= false)
    {
        int tenCount = isTen ? 10 : 1;

        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(this.materialId1, this.materialReqNum1 * tenCount);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(this.materialId2, this.materialReqNum2 * tenCount);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(this.materialId3, this.materialReqNum3 * tenCount);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(this.materialId4, this.materialReqNum4 * tenCount);
    }

    /// <summary>
    /// Splits the recipe on '|' into entries and each entry on ':' into id and amount, filling
    /// slots in order; entries beyond the fourth are ignored. Slot 4 is reset first, so a
    /// three-entry recipe leaves it empty. Example: "5:3|7:2|9:1" gives ids 5, 7 and 9 with amounts
    /// 3, 2 and 1, and slot 4 at 0.
    /// </summary>
    public void parseMaterials()
    {
        char[] splitChar1 = { '|' };
        string[] strs1 = this.forgeMaterialStr.Split(splitChar1);
        this.materialId4 = 0;
        this.materialReqNum4 = 0;
        for (int i = 0; i < strs1.Length; i++)
        {
            char[] splitChar2 = { ':' };
            string[] strs2 = strs1[i].Split(splitChar2);

            if (i == 0)
            {
                this.materialId1 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[0]);
                this.materialReqNum1 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[1]);
            }
            else if (i == 1)
            {
                this.materialId2 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[0]);
                this.materialReqNum2 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[1]);
            }
            else if (i == 2)
            {
                this.materialId3 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[0]);
                this.materialReqNum3 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[1]);
            }
            else if (i == 3)
            {
                this.materialId4 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[0]);
                this.materialReqNum4 = PersistentSingleton<SDDataManager>.Instance.getInteger(strs2[1]);
            }
        }

    }
}
