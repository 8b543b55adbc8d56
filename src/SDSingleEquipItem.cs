/*
 * Represents one item cell shared by the forge results list and the store. One of the Init methods
 * must run first. It finds the item's row by id in a CSV table, stores id, level, rarity and
 * prices in the fields, and fills the image, name, level, frame and price texts. The type it sets
 * drives every later branch. BtnTapped shows the item in the forge result panel,
 * StoreItemDetailBtnTapped opens the store detail view, and buyBtnTapped charges coins or gems,
 * grants the item through SDDataManager and refreshes the store list.
 */
using Lean.Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDSingleEquipItem : MonoBehaviour
{
    /// <summary>
    /// Store slot index. A successful purchase passes it to setGoodSold, not itemId.
    /// </summary>
    public int itemIndex;
    public Image itemImg;
    public Text levelText;
    public Text itemName;
    public Text buyPriceText;
    public Button buyButton;
    public Image frameImg;
    /// <summary>
    /// Set by whichever Init method was called. BtnTapped, buyBtnTapped and checkBagUpToMaxNum all
    /// branch on it.
    /// </summary>
    public SDConstants.ForgeType type;
    public int itemId;
    public int itemHashcode;
    public int itemRarity;
    public int itemLevel;
    public int itemType;
    public int sellPrice;
    /// <summary>
    /// buyPrice is in coins and buyGemPrice in gems. Which one a purchase charges depends on type
    /// (see buyBtnTapped).
    /// </summary>
    public int buyPrice;
    public int buyGemPrice;
    /// <summary>
    /// Read from the potion and material tables, where only 1 means true. It is passed to addPotion
    /// when a potion is bought.
    /// </summary>
    public bool canUseInGame;
    /// <summary>
    /// The Init methods read this to choose between the Sold label with a disabled button and a
    /// shown price, so it has to be set before Init is called.
    /// </summary>
    public bool isSold;

    /// <summary>
    /// forgeTenSuccess and storePanel are looked up with GetComponentInParent on first use if left
    /// unassigned. playerInfoController is only used when it is assigned.
    /// </summary>
    public RTForgeTenSuccess forgeTenSuccess;
    public RTForgeMaterial forgeMaterial;
    public RTStorePanel storePanel;
    public SLPlayerInfoController playerInfoController;

    private void Start()
    {

    }

/// <summary>
/// Shows this item in the forge result panel of the parent RTForgeTenSuccess, with a fade-in.
/// </summary>
public void BtnTapped()
    {
        if (forgeTenSuccess == null)
        {
            forgeTenSuccess = GetComponentInParent<RTForgeTenSuccess>();
        }
        forgeTenSuccess.forgeSuccess.transform.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeTenSuccess.forgeSuccess.transform);

        // The result panel shows a single item here, so the repeat-forge button is hidden.
        forgeTenSuccess.forgeSuccess.showRepeatForgeBtn(false, 0);
        // Equipment and potions hand this cell to the panel as singleEquipItem before it is
        // initialised. Materials pass only their id, and any other type gets the fade-in with no
        // content init.
        if (type == SDConstants.ForgeType.Handheld)
        {
            forgeTenSuccess.forgeSuccess.singleEquipItem = this;
            forgeTenSuccess.forgeSuccess.initHandheldPanel(itemId);

        }
        else if (type == SDConstants.ForgeType.Armor)
        {
            forgeTenSuccess.forgeSuccess.singleEquipItem = this;
            forgeTenSuccess.forgeSuccess.initArmorPanel(itemId);
        }
        else if (type == SDConstants.ForgeType.Stone)
        {
            forgeTenSuccess.forgeSuccess.singleEquipItem = this;
            forgeTenSuccess.forgeSuccess.initStonePanel(itemId);
        }
        else if (type == SDConstants.ForgeType.Potion)
        {
            forgeTenSuccess.forgeSuccess.singleEquipItem = this;
            forgeTenSuccess.forgeSuccess.initPotionPanel(itemId);
        }
        else if (type == SDConstants.ForgeType.Material)
        {
            forgeTenSuccess.forgeSuccess.initMaterialPanel(itemId);
        }
    }

    public void StoreItemDetailBtnTapped()
    {
        // Gem cells have no detail view, so the method returns before touching storePanel.
        if(type == SDConstants.ForgeType.Gem)
        {
            return;
        }
        if (storePanel == null)
        {
            storePanel = GetComponentInParent<RTStorePanel>();
        }
        storePanel.storeItemDetail.transform.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(storePanel.storeItemDetail.transform);
        // equipItem is set before initStoreItemDetail runs, so the detail view is initialised with
        // this cell in place.
        storePanel.storeItemDetail.equipItem = this;
        storePanel.storeItemDetail.initStoreItemDetail();
    }

    /// <summary>
    /// Handles a purchase in four branches by type. Potions, materials and Gem cells cost buyPrice
    /// coins, while every other type costs buyGemPrice gems. Each successful branch spends the
    /// currency, marks slot itemIndex sold, grants the goods, shows a message, refreshes the store
    /// list and counts the purchase. Failure only shows a message.
    /// </summary>
    public void buyBtnTapped()
    {
        if (type == SDConstants.ForgeType.Potion)
        {
            if (SDDataManager.Instance.GetCoin() >= buyPrice)
            {
                // Bag capacity is checked only once the player can pay, and before anything is
                // spent, so a full bag leaves coins and the sold flag untouched.
                if (checkBagUpToMaxNum())
                {
                    string massage = SDGameManager.T("Inventory_Full_Buy");
                    SLPopoutController.CreatePopoutMessage(massage);
                    return;
                }
                SDDataManager.Instance.ChangeCoin(-buyPrice);
                SDDataManager.Instance.setGoodSold(itemIndex);
                SDDataManager.Instance.addPotion(itemId, canUseInGame);
                string massage2 = SDGameManager.T("PurchaseSuccess");
                SLPopoutController.CreatePopoutMessage(massage2);
                if (storePanel == null)
                {
                    storePanel = GetComponentInParent<RTStorePanel>();
                }
                storePanel.updateGoods();

                // Counted after the store refresh on each successful purchase, never on a failed
                // one.
                SDDataManager.Instance.addTargetBuyNum();
                return;
            }
            else
            {
                string massage = SDGameManager.T("CoinsNotEnough");
                SLPopoutController.CreatePopoutMessage(massage);
                return;
            }
        }
        else if (type == SDConstants.ForgeType.Material)
        {
            // Materials skip the bag check, and checkBagUpToMaxNum returns false for them anyway.
            if (SDDataManager.Instance.GetCoin() >= buyPrice)
            {
                SDDataManager.Instance.ChangeCoin(-buyPrice);
                SDDataManager.Instance.setGoodSold(itemIndex);
                // A material purchase grants 10 units, and InitMaterial multiplies the table's
                // gold price by 10 to match.
                SDDataManager.Instance.addMaterial(itemId, 10);
                string massage2 = SDGameManager.T("PurchaseSuccess");
                SLPopoutController.CreatePopoutMessage(massage2);
                if (storePanel == null)
                {
                    storePanel = GetComponentInParent<RTStorePanel>();
                }
                storePanel.updateGoods();

                SDDataManager.Instance.addTargetBuyNum();
                return;
            }
            else
            {
                string massage = SDGameManager.T("CoinsNotEnough");
                SLPopoutController.CreatePopoutMessage(massage);
                return;
            }
        }
        else if (type == SDConstants.ForgeType.Gem)
        {
            if(SDDataManager.Instance.GetCoin() >= buyPrice)
            {
                SDDataManager.Instance.ChangeCoin(-buyPrice);
                SDDataManager.Instance.setGoodSold(itemIndex);
                // Converts coins into a fixed 5 gems, and InitGem sets the price to 200000 coins.
                SDDataManager.Instance.ChangeGem(5);
                string massage2 = SDGameManager.T("PurchaseSuccess");
                SLPopoutController.CreatePopoutMessage(massage2);
                if (storePanel == null)
                {
                    storePanel = GetComponentInParent<RTStorePanel>();
                }
                storePanel.updateGoods();

                SDDataManager.Instance.addTargetBuyNum();
                return;
            }
            else
            {
                string massage = SDGameManager.T("CoinsNotEnough");
                SLPopoutController.CreatePopoutMessage(massage);
                return;
            }
        }
        else
        {
            // Equipment is paid in gems. buyGemPrice is derived from the gold price in the Init
            // method, so 25000 gold gives 2 gems.
            if (SDDataManager.Instance.GetGem() >= buyGemPrice)
            {
                if (checkBagUpToMaxNum())
                {
                    string massage = SDGameManager.T("Inventory_Full_Buy");
                    SLPopoutController.CreatePopoutMessage(massage);
                    return;
                }


                SDDataManager.Instance.ChangeGem(-buyGemPrice);
                SDDataManager.Instance.setGoodSold(itemIndex);
                // Handheld, armor and stone cells each create one item with the level and type
                // read from their table row.
                if (type == SDConstants.ForgeType.Handheld)
                {
                    SDDataManager.Instance.addHandheld(itemId, itemLevel, itemType);
                }
                else if (type == SDConstants.ForgeType.Armor)
                {
                    SDDataManager.Instance.addArmor(itemId, itemLevel, itemType);
                }
                else if (type == SDConstants.ForgeType.Stone)
                {
                    SDDataManager.Instance.addStone(itemId, itemLevel, itemType);
                }
                string massage2 = SDGameManager.T("PurchaseSuccess");
                SLPopoutController.CreatePopoutMessage(massage2);
                if (storePanel == null)
                {
                    storePanel = GetComponentInParent<RTStorePanel>();
                }
                storePanel.updateGoods();

                SDDataManager.Instance.addTargetBuyNum();
                return;
            }
            else
            {
                // When gems are short and a player info controller is assigned, its
                // inPurchaseStoreBtnTapped runs before the message pops up.
                string massage = SDGameManager.T("DiamondNotEnough");
                if(playerInfoController != null)
                {
                    playerInfoController.inPurchaseStoreBtnTapped();
                }
                SLPopoutController.CreatePopoutMessage(massage);
                return;
            }
        }
    }

    /// <summary>
    /// Returns true when the inventory for this item's type is full. isTen is passed through
    /// unchanged to the SDDataManager check. Materials and any type without a case, Gem included,
    /// report false.
    /// </summary>
    public bool checkBagUpToMaxNum(bool isTen = false)
    {
        bool isOutMaxNum = false;
        if (type == SDConstants.ForgeType.Handheld)
        {
            isOutMaxNum = SDDataManager.Instance.checkHandheldUnequipedUpToMaxNum(isTen);
        }
        else if (type == SDConstants.ForgeType.Armor)
        {
            isOutMaxNum = SDDataManager.Instance.checkArmorUnequipedUpToMaxNum(isTen);
        }
        else if (type == SDConstants.ForgeType.Stone)
        {
            isOutMaxNum = SDDataManager.Instance.checkStoneUnequipedUpToMaxNum(isTen);
        }
        else if (type == SDConstants.ForgeType.Potion)
        {
            isOutMaxNum = SDDataManager.Instance.checkPotionUpToMaxNum(isTen);
        }
        else if (type == SDConstants.ForgeType.Material)
        {
            isOutMaxNum = false;
        }
        return isOutMaxNum;
    }

    /// <summary>
    /// Fills the cell from the armor table row whose id column equals id. isForgeItem picks a
    /// rarity frame for forge results, or the plain equipment background for the store.
    /// </summary>
    public void InitArmor(int id, bool isForgeItem = false)
    {
        type = SDConstants.ForgeType.Armor;
        List<Dictionary<string, string>> itemContent = SDDataManager.Instance.ReadFromCSV("armor");
        for (int i = 0; i < itemContent.Count; i++)
        {
            Dictionary<string, string> item = itemContent[i];
            // Matching compares strings, so the CSV id must be written exactly as id.ToString(),
            // and a row holding 07 would not match 7. The first match wins and the loop breaks.
            // With no match, no field or visual changes.
            if (item["id"] == id.ToString())
            {
                this.itemId = id;
                this.itemType = (int)SDDataManager.Instance.getArmorTypeByString(item["type"]);
                this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + item["image"]);
                if (this.itemName)
                {
                    this.itemName.text = SDDataManager.Instance.getEquipNameTranslation(item["name"]);
                }
                this.itemLevel = SDDataManager.Instance.getInteger(item["level"]);
                this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
                this.itemRarity = SDDataManager.Instance.getInteger(item["rarity"]);
                if (isForgeItem)
                {
                    // Rarity is 1-based here, so rarity 1 uses equipFrameSps[0].
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[itemRarity - 1];
                }
                else
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
                }
                this.buyPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]);
                // buyPrice / 10000 is integer division, so the value is truncated before
                // RoundToInt sees it. 25000 gives 2, 19999 gives 1, and anything under 10000 gives
                // 0, which is raised to the minimum of 1.
                this.buyGemPrice = (Mathf.RoundToInt(buyPrice / 10000) <= 0) ? 1 : Mathf.RoundToInt(buyPrice / 10000);
                if (this.buyPriceText != null)
                {
                    if (this.isSold)
                    {
                        this.buyButton.enabled = false;
                        this.buyPriceText.text = SDGameManager.T("Sold");
                    }
                    else
                    {
                        // Equipment shows the gem price, since buyBtnTapped charges gems for it.
                        this.buyPriceText.text = string.Empty + buyGemPrice;
                        this.buyButton.enabled = true;
                    }
                }
                // The gold price divided by sellPriceRatio with integer division, floored at 1 so
                // the sell price is never zero or negative.
                this.sellPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) / SDConstants.sellPriceRatio;
                if (sellPrice <= 0)
                {
                    sellPrice = 1;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Same steps as InitArmor against the handheld table, with type names converted by
    /// getHandheldTypeByString.
    /// </summary>
    public void InitHandheld(int id, bool isForgeItem = false)
    {
        type = SDConstants.ForgeType.Handheld;
        List<Dictionary<string, string>> itemContent = SDDataManager.Instance.ReadFromCSV("handheld");
        for (int i = 0; i < itemContent.Count; i++)
        {
            Dictionary<string, string> item = itemContent[i];
            if (item["id"] == id.ToString())
            {
                this.itemId = id;
                this.itemType = (int)SDDataManager.Instance.getHandheldTypeByString(item["type"]);
                this.itemLevel = SDDataManager.Instance.getInteger(item["level"]);
                this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + item["image"]);
                if (this.itemName)
                {
                    this.itemName.text = SDDataManager.Instance.getEquipNameTranslation(item["name"]);
                }
                this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
                this.itemRarity = SDDataManager.Instance.getInteger(item["rarity"]);
                if (isForgeItem)
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[itemRarity - 1];
                }
                else
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
                }
                this.buyPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]);
                this.buyGemPrice = (Mathf.RoundToInt(buyPrice / 10000) <= 0) ? 1 : Mathf.RoundToInt(buyPrice / 10000);
                if (this.buyPriceText != null)
                {
                    if (this.isSold)
                    {
                        this.buyButton.enabled = false;
                        this.buyPriceText.text = SDGameManager.T("Sold");
                    }
                    else
                    {
                        this.buyPriceText.text = string.Empty + buyGemPrice;
                        this.buyButton.enabled = true;
                    }
                }
                this.sellPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) / SDConstants.sellPriceRatio;
                if (sellPrice <= 0)
                {
                    sellPrice = 1;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Same steps as InitArmor against the stone table, with type names converted by
    /// getStoneTypeByString.
    /// </summary>
    public void InitStone(int id, bool isForgeItem = false)
    {
        type = SDConstants.ForgeType.Stone;
        List<Dictionary<string, string>> itemContent = SDDataManager.Instance.ReadFromCSV("stone");
        for (int i = 0; i < itemContent.Count; i++)
        {
            Dictionary<string, string> item = itemContent[i];
            if (item["id"] == id.ToString())
            {
                this.itemId = id;
                this.itemType = (int)SDDataManager.Instance.getStoneTypeByString(item["type"]);
                this.itemLevel = SDDataManager.Instance.getInteger(item["level"]);
                this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + item["image"]);
                if (this.itemName)
                {
                    this.itemName.text = SDDataManager.Instance.getEquipNameTranslation(item["name"]);
                }
                this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
                this.itemRarity = SDDataManager.Instance.getInteger(item["rarity"]);
                if (isForgeItem)
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[itemRarity - 1];
                }
                else
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
                }
                this.buyPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]);
                this.buyGemPrice = (Mathf.RoundToInt(buyPrice / 10000) <= 0) ? 1 : Mathf.RoundToInt(buyPrice / 10000);
                if (this.buyPriceText != null)
                {
                    if (this.isSold)
                    {
                        this.buyButton.enabled = false;
                        this.buyPriceText.text = SDGameManager.T("Sold");
                    }
                    else
                    {
                        this.buyPriceText.text = string.Empty + buyGemPrice;
                        this.buyButton.enabled = true;
                    }
                }
                this.sellPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) / SDConstants.sellPriceRatio;
                if (sellPrice <= 0)
                {
                    sellPrice = 1;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Follows the equipment Init steps, but potions load from the potion sprite folder, take a
    /// translated name keyed by id and use the second store background. They also display the coin
    /// price, which buyBtnTapped charges.
    /// </summary>
    public void InitPotion(int id, bool isForgeItem = false)
    {
        type = SDConstants.ForgeType.Potion;
        List<Dictionary<string, string>> itemContent = SDDataManager.Instance.ReadFromCSV("potion");
        for (int i = 0; i < itemContent.Count; i++)
        {
            Dictionary<string, string> item = itemContent[i];
            if (item["id"] == id.ToString())
            {
                this.itemId = id;
                this.itemLevel = SDDataManager.Instance.getInteger(item["level"]);
                this.itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + item["image"]);
                if (this.itemName)
                {
                    this.itemName.text = SDGameManager.T("POTION_NAME_" + id);
                }
                this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
                this.itemRarity = SDDataManager.Instance.getInteger(item["rarity"]);
                if (isForgeItem)
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[itemRarity - 1];
                }
                else
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
                }
                this.buyPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]);
                this.buyGemPrice = (Mathf.RoundToInt(buyPrice / 10000) <= 0) ? 1 : Mathf.RoundToInt(buyPrice / 10000);
                if (this.buyPriceText != null)
                {
                    if (this.isSold)
                    {
                        this.buyButton.enabled = false;
                        this.buyPriceText.text = SDGameManager.T("Sold");
                    }
                    else
                    {
                        // BigNumber formats the coin price for display. buyGemPrice is still
                        // computed, but a potion purchase never charges it.
                        this.buyPriceText.text = string.Empty + BigNumber.getBigNumber(buyPrice);
                        this.buyButton.enabled = true;
                    }
                }
                this.sellPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) / SDConstants.sellPriceRatio;
                if (sellPrice <= 0)
                {
                    sellPrice = 1;
                }
                // Only a table value of 1 marks the potion usable in game. This flag goes to
                // addPotion on purchase.
                this.canUseInGame = (SDDataManager.Instance.getInteger(item["canUseInGame"]) == 1) ? true : false;
                break;
            }
        }
    }

    /// <summary>
    /// Materials load their sprite by id rather than from the table, and take the gem price
    /// straight from the buyPrice-diamond column.
    /// </summary>
    public void InitMaterial(int id, bool isForgeItem = false)
    {
        type = SDConstants.ForgeType.Material;
        List<Dictionary<string, string>> itemContent = SDDataManager.Instance.ReadFromCSV("material");
        for (int i = 0; i < itemContent.Count; i++)
        {
            Dictionary<string, string> item = itemContent[i];
            if (item["id"] == id.ToString())
            {
                this.itemId = id;
                this.itemLevel = SDDataManager.Instance.getInteger(item["level"]);
                this.itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + id);
                if (this.itemName)
                {
                    this.itemName.text = SDGameManager.T(item["name"]);
                }
                this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
                this.itemRarity = SDDataManager.Instance.getInteger(item["rarity"]);
                if (isForgeItem)
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[itemRarity - 1];
                }
                else
                {
                    this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
                }
                // Store purchases grant 10 units, so the displayed and charged coin price is ten
                // times the table price: a table price of 30 becomes 300.
                this.buyPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) * 10;
                this.buyGemPrice = SDDataManager.Instance.getInteger(item["buyPrice-diamond"]);
                if (this.buyPriceText != null)
                {
                    if (this.isSold)
                    {
                        this.buyButton.enabled = false;
                        this.buyPriceText.text = SDGameManager.T("Sold");
                    }
                    else
                    {
                        this.buyPriceText.text = string.Empty + BigNumber.getBigNumber(buyPrice);
                        this.buyButton.enabled = true;
                    }
                }
                // The sell price uses the single-unit table price, not the tenfold store price, so
                // with a table price of 30 it is 30 / sellPriceRatio, at least 1.
                this.sellPrice = SDDataManager.Instance.getInteger(item["buyPrice-gold"]) / SDConstants.sellPriceRatio;
                if (sellPrice <= 0)
                {
                    sellPrice = 1;
                }
                this.canUseInGame = (SDDataManager.Instance.getInteger(item["canUseInGame"]) == 1) ? true : false;
                break;
            }
        }
    }

    /// <summary>
    /// Sets up the store cell that sells 5 gems for a fixed 200000 coins. id is not read and no
    /// table is loaded. buyPriceText and buyButton are written without a null check, so both must
    /// be assigned on this cell.
    /// </summary>
    public void InitGem(int id)
    {
        type = SDConstants.ForgeType.Gem;
        this.buyPrice = 200000;
        if (this.isSold)
        {
            this.buyButton.enabled = false;
            this.buyPriceText.text = SDGameManager.T("Sold");
        }
        else
        {
            this.buyPriceText.text = string.Empty + BigNumber.getBigNumber(buyPrice);
            this.buyButton.enabled = true;
        }
    }
}
