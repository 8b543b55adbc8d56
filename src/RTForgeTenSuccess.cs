/*
 * Shows the result of a ten-item forge and lets the player sell all of its rarity-1 results in one
 * step. initForgeTenSuccessPanel uses forgeType to pick one of four forge routines. Each routine
 * reads the item table and builds a pool of rows at forgeLevel, weighted by rarity except for
 * potions. It then draws ten items with replacement into the items cells, adds each draw to the
 * inventory and sums the sell price of rarity-1 draws into allRarity1Price. quickSellRarity1Items
 * later removes those rarity-1 items from the inventory and pays out that stored sum, so it relies
 * on a forge call having filled items and allRarity1Price first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTForgeTenSuccess : MonoBehaviour
{
    /// <summary>
    /// Chooses both the forge routine and the quick-sell routine. A value outside the four handled
    /// cases makes both calls do nothing except show or hide the quick-sell button.
    /// </summary>
    public SDConstants.ForgeType forgeType;         //装备类型,武器，装甲，药水等
    /// <summary>
    /// Only table rows whose level column equals this value enter the draw pool. It is also passed
    /// as the level of each added handheld, armor piece and stone.
    /// </summary>
    public int forgeLevel;                          //锻造的物品等级

    /// <summary>
    /// Needs at least ten entries, because every forge and quick-sell loop indexes 0 to 9.
    /// </summary>
    public SDSingleEquipItem[] items;               //展示的物品

    public RTForgeSuccess forgeSuccess;             //打造成功界面

    /// <summary>
    /// Overwritten on each of the ten draws, so after a forge it holds the type of the last item
    /// drawn. Potion forging never sets it.
    /// </summary>
    public int forgeItemType;                       //获取的道具 类型
    public Transform quickSellBtn;                  //一键出售button
    public Text quickSellPrice;                     //一键出售价格
    /// <summary>
    /// Sum of sellPrice over the rarity-1 items of the latest forge. It is reset to 0 at the start
    /// of each forge and paid out in full by the quick-sell routines.
    /// </summary>
    private int allRarity1Price;
    // Use this for initialization
    void Start ()
    {
	
    }

    //初始化十连锻造面板
    public void initForgeTenSuccessPanel()
    {
        //十连锻造的统计数量
        if (forgeType == SDConstants.ForgeType.Handheld)
        {
            // Each branch forges ten items, then adds ten to an achievement counter and to the
            // forge-target counter for that category. Potions use their own achievement key.
            forgeTenHandheld();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("handheldAll", 10);
        }
            
        else if (forgeType == SDConstants.ForgeType.Armor)
        {
            forgeTenArmor();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("armorAll", 10);
        }
        else if (forgeType == SDConstants.ForgeType.Stone)
        {
            forgeTenStone();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("stoneAll", 10);
        }
        else if (forgeType == SDConstants.ForgeType.Potion)
        {
            forgeTenPotion();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgePotion",10);
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("potionAll", 10);
        }
        // The button is shown after any forge and hidden again when quickSellRarity1Items runs.
        quickSellBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 根据选择的cell 锻造武器
    /// </summary>
    public void forgeTenHandheld()
    {
        // Pool weighting works by repetition: rarity 1 rows go in five times, rarity 2 and 3 rows
        // twice, rarity 4 and 5 rows once, and rows of any other rarity not at all. Example: if
        // forgeLevel has one row of each rarity 1 to 5, the pool has 11 entries, so each draw is
        // rarity 1 with chance 5/11 and rarity 5 with chance 1/11. In this routine only, the
        // rarity-5 row with id 9999 is left out.
        var data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        var iList = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string,string>>();
        foreach(var item in data)
        {
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(item["level"]) == forgeLevel)
            {
                int rare = PersistentSingleton<SDDataManager>.Instance.getInteger(item["rarity"]);
                if (rare == 1)
                {
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 2)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 3)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 4)
                {
                    iList.Add(item);
                }
                else if (rare == 5)
                {
                    if(PersistentSingleton<SDDataManager>.Instance.getInteger(item["id"]) != 9999)
                    {
                            iList.Add(item);
                    }
                    
                }
            }
        }
        allRarity1Price = 0;
        // Makes ten independent draws with replacement. Random.Range with int arguments excludes
        // the upper bound, so index covers the whole pool. An empty pool gives Range(0, 0) = 0,
        // and iList[0] then throws, so the table needs at least one row at forgeLevel.
        for (int i = 0; i < 10; i++)
        {
            items[i].gameObject.SetActive(true);
            int index = UnityEngine.Random.Range(0, iList.Count);
            var idata = iList[index];
            int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idata["id"]);
            forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(idata["type"]);
            items[i].InitHandheld(id, true);
            // Rarity and sell price are read back from the display cell, so this check depends on
            // InitHandheld having set itemRarity and sellPrice.
            if (items[i].itemRarity == 1)
                allRarity1Price += items[i].sellPrice;
            //添加到 背包

            PersistentSingleton<SDDataManager>.Instance.addHandheld(id, forgeLevel, forgeItemType,1);
            // Unlike the armor and stone routines, handheld forging also credits each draw to a
            // weapon target counted per type and per level.
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeWeaponNum((SDConstants.HandheldType)forgeItemType, forgeLevel, 1);
        }
        // The shown price is exactly the amount quickSellRarity1Handheld will later pay.
        quickSellPrice.text = "" + allRarity1Price;
    }

    /// <summary>
    /// 护甲打造
    /// </summary>
    public void forgeTenArmor()
    {
        // Uses the same weighting as forgeTenHandheld (5, 2, 2, 1 and 1 copies for rarity 1 to 5)
        // but without the id exclusion at rarity 5.
        var data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        var iList = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

        foreach (var item in data)
        {
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(item["level"]) == forgeLevel)
            {
                int rare = PersistentSingleton<SDDataManager>.Instance.getInteger(item["rarity"]);
                if (rare == 1)
                {
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 2)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 3)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 4)
                {
                    iList.Add(item);
                }
                else if (rare == 5)
                {
                    iList.Add(item);
                }
            }
        }
        allRarity1Price = 0;
        for (int i = 0; i < 10; i++)
        {
            items[i].gameObject.SetActive(true);
            //随机数获得类型，数值，等级，稀有度
            int index = UnityEngine.Random.Range(0, iList.Count);
            var idata = iList[index];

            int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idata["id"]);
            // The type comes from the row's type column through getArmorTypeByString. It is stored
            // in forgeItemType and passed to addArmor.
            forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(idata["type"]);
            items[i].InitArmor(id, true);
            if (items[i].itemRarity == 1)
                allRarity1Price += items[i].sellPrice;
            // Adds one armor piece per draw, at forgeLevel, so ten draws of the same row add that
            // id ten times.
            PersistentSingleton<SDDataManager>.Instance.addArmor(id, forgeLevel, forgeItemType,1);
            
        }
        quickSellPrice.text = "" + allRarity1Price;
    }

    //天梯石生成
    public void forgeTenStone()
    {
        // Same pool and draw scheme as the armor routine, but read from the stone table and added
        // with addStone.
        var data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        var iList = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

        foreach (var item in data)
        {
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(item["level"]) == forgeLevel)
            {
                int rare = PersistentSingleton<SDDataManager>.Instance.getInteger(item["rarity"]);
                if (rare == 1)
                {
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 2)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 3)
                {
                    iList.Add(item);
                    iList.Add(item);
                }
                else if (rare == 4)
                {
                    iList.Add(item);
                }
                else if (rare == 5)
                {
                    iList.Add(item);
                }
            }
        }
        allRarity1Price = 0;
        for (int i = 0; i < 10; i++)
        {
            items[i].gameObject.SetActive(true);
            //随机数获得类型，数值，等级，稀有度
            int index = UnityEngine.Random.Range(0, iList.Count);
            var idata = iList[index];
            int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idata["id"]);
            forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(idata["type"]);
            items[i].InitStone(id, true);
            if (items[i].itemRarity == 1)
                allRarity1Price += items[i].sellPrice;
            PersistentSingleton<SDDataManager>.Instance.addStone(id, forgeLevel, forgeItemType,1);
        }
        quickSellPrice.text = "" + allRarity1Price;
    }

    public void forgeTenPotion()
    {
        // Potions ignore rarity when pooling: every row at forgeLevel enters once, so each draw is
        // uniform over those rows. For example, four matching rows give each a 1/4 chance. Rarity
        // is still read after InitPotion to build the quick-sell sum.
        var data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        var iList = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

        foreach (var item in data)
        {
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(item["level"]) == forgeLevel)
            {
                iList.Add(item);
            }
        }
        allRarity1Price = 0;
        for (int i = 0; i < 10; i++)
        {
            items[i].gameObject.SetActive(true);
            //随机数获得类型，数值，等级，稀有度
            int index = UnityEngine.Random.Range(0, iList.Count);
            var idata = iList[index];
            int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idata["id"]);
            // A column value of 1 maps to true and anything else to false. The flag is passed to
            // addPotion along with the id.
            bool canUseInGame = PersistentSingleton<SDDataManager>.Instance.getInteger(idata["canUseInGame"]) == 1 ? true : false;
            items[i].InitPotion(id, true);            
            if (items[i].itemRarity == 1)
                allRarity1Price += items[i].sellPrice;
            PersistentSingleton<SDDataManager>.Instance.addPotion(id, canUseInGame,1);
        }
        quickSellPrice.text = "" + allRarity1Price;
    }
    /// <summary>
    /// 一键出售十连打造的稀有度为1 装备物品
    /// </summary>
    public void quickSellRarity1Items()
    {
        // Dispatches on the same forgeType that chose the forge routine, so the removal call
        // matches the inventory the items were added to.
        if (forgeType == SDConstants.ForgeType.Handheld)
            quickSellRarity1Handheld();
        else if (forgeType == SDConstants.ForgeType.Armor)
            quickSellRarity1Armor();
        else if (forgeType == SDConstants.ForgeType.Stone)
            quickSellRarity1Stone();
        else if (forgeType == SDConstants.ForgeType.Potion)
            quickSellRarity1Potion();
            
        quickSellBtn.gameObject.SetActive(false);
    }
    public void quickSellRarity1Handheld()
    {
        // Hides each rarity-1 cell and removes one copy of its id per cell, so two identical
        // rarity-1 draws remove two copies. Coins are credited from the stored sum, not recomputed
        // from the cells.
        for (int i = 0; i < 10; i++)
        {
            if (items[i].itemRarity == 1)
            {
                items[i].gameObject.SetActive(false);
                PersistentSingleton<SDDataManager>.Instance.sellHandheld(items[i].itemId, 1);
            }
        }
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(allRarity1Price);
        // The popout text is the localized GetCoins string followed by the sum formatted with
        // BigNumber.getBigNumber.
        string popString = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(allRarity1Price);
        SLPopoutController.CreatePopoutMessage(popString, 901, null);
    }
    public void quickSellRarity1Armor()
    {
        // Same as the handheld version, except that it removes armor through sellArmor.
        for(int i=0;i<10;i++)
        {
            if(items[i].itemRarity == 1)
            {
                items[i].gameObject.SetActive(false);
                PersistentSingleton<SDDataManager>.Instance.sellArmor(items[i].itemId, 1);
            }
        }
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(allRarity1Price);
        string popString = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(allRarity1Price);
        SLPopoutController.CreatePopoutMessage(popString, 901, null);
    }
    public void quickSellRarity1Stone()
    {
        // Same as the handheld version, except that it removes stones through sellStone.
        for (int i = 0; i < 10; i++)
        {
            if (items[i].itemRarity == 1)
            {
                items[i].gameObject.SetActive(false);
                PersistentSingleton<SDDataManager>.Instance.sellStone(items[i].itemId, 1);
            }
        }
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(allRarity1Price);
        string popString = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(allRarity1Price);
        SLPopoutController.CreatePopoutMessage(popString, 901, null);
    }
    public void quickSellRarity1Potion()
    {
        // Potions are removed with consumePotion rather than a sell call; the payout still comes
        // from allRarity1Price.
        for (int i = 0; i < 10; i++)
        {
            if (items[i].itemRarity == 1)
            {
                items[i].gameObject.SetActive(false);
                PersistentSingleton<SDDataManager>.Instance.consumePotion(items[i].itemId, 1);
            }
        }
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(allRarity1Price);
        string popString = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(allRarity1Price);
        SLPopoutController.CreatePopoutMessage(popString, 901, null);
    }
    public void closeBtnTapped()
    {
        // Closes with a fade-out through UIEffectManager instead of deactivating the object
        // directly.
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }
}
