/*
 * Shows the details of one bag item and handles selling it or using it. The item is either
 * equipment (armor, handheld, sword, shield or stone), a potion or a material. The value of `type`
 * chooses which CSV table is read through SDDataManager and which sell or consume call is made.
 * The matching row fills the texts, sprites and stat fields. It also sets the shared `sellPrice`,
 * and for potions it sets `canUseInGame`, `potionFuncionName` and `param`. `type` and `bagItem`
 * must be set before `initBagItemDetail` runs. The sell and use handlers rely on the fields that
 * the last init left behind.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// As a MonoBehaviour, its public fields are serialized and can be assigned in the Unity inspector;
/// the UI references below must be non-null before any init method runs.
/// </summary>
public class RTBagItemDetail : MonoBehaviour
{
    /// <summary>
    /// Chooses both the init branch and the data-manager call used when selling; it should keep the
    /// same value between init and the sell buttons, or the price shown and the stock removed can
    /// come from different tables.
    /// </summary>
    public SDConstants.BagItemsType type;

    /// <summary>
    /// This object is modified directly: sell and use handlers decrement `itemNum`, and `itemId` is
    /// matched against the `id` column of the chosen table.
    /// </summary>
    public RTSingleBagItem bagItem;

    public Text itemName;
    public Text itemType;
    public Image itemImg;
    public Text itemDes;
    public Text levelText;

    public Image frameImg;

    public Transform statusPanel;
    public Text itemHp;
    public Text itemAtk;
    public Text itemMp;
    public Text itemMgDamage;

    public Text sellOneText;
    public Text sellOneTitleText;
    public Transform sellOnePrice;
    public Text sellAllText;

    public Button sellAllBtn;
    public Button useBtn;

    /// <summary>
    /// Coins for one unit: the buy price integer-divided by `SDConstants.sellPriceRatio`, raised to
    /// 1 when the buy price is nonzero but the division gives 0. A value of 0 marks the item as
    /// unsellable. It is not reset before the table scan, so if no row matches, the previous item's
    /// value remains.
    /// </summary>
    public int sellPrice = 0;

    public RTBagPanel bagPanel;

    /// <summary>
    /// Set only by `initPotionDetail` from the `canUseInGame` column; `refreshhUseBtnState` hides
    /// the use button when this is true.
    /// </summary>
    private bool canUseInGame = false;

    /// <summary>
    /// Raw `special` column of a potion row, expected in the form name:number; `parseSpecialStr`
    /// splits it into the two fields below.
    /// </summary>
    public string specialStr;
    public string potionFuncionName;
    public int param;

    /// <summary>
    /// Must carry an `SDHeroesSelect` component, which `showHeroesSelectPanel` fetches and
    /// initializes.
    /// </summary>
    public Transform heroesSelectPanel;

    public Text suitCareerText;

    // Use this for initialization
    void Start()
    {
      
    }

    /// <summary>
    /// First puts the panel into a neutral state: stats and use button hidden, sell title reset,
    /// price shown. The type-specific method then fills in the rest. A type not listed below keeps
    /// only this reset.
    /// </summary>
    public void initBagItemDetail()
    {
        statusPanel.gameObject.SetActive(false);
        suitCareerText.text = string.Empty;
        useBtn.gameObject.SetActive(false);
        sellOneTitleText.text = SDGameManager.T("Sell1");
        sellOnePrice.gameObject.SetActive(true);
        if (type == SDConstants.BagItemsType.Armor)
        {
            initArmorDetail();
        }
        else if(type == SDConstants.BagItemsType.Handheld)
        {
            initHandheldDetail();
        }
        else if(type == SDConstants.BagItemsType.Sword)
        {
            initSwordDetail();
        }
        else if(type == SDConstants.BagItemsType.Shield)
        {
            initShieldDetail();
        }
        else if(type == SDConstants.BagItemsType.Stone)
        {
            initStoneDetail();
        }
        else if(type == SDConstants.BagItemsType.Prop)
        {
            initPotionDetail();
        }
        else if(type == SDConstants.BagItemsType.Material)
        {
            initMaterialDetail();
        }
    }

    /// <summary>
    /// Fades the detail out and then rebuilds the bag panel, so that the counts changed by a sale
    /// or use show up in the list.
    /// </summary>
    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        bagPanel.initBagPanel();
    }

    /// <summary>
    /// Same as `closeBtnTapped`, but the object is switched off at once with no fade; this is used
    /// after a quick sell.
    /// </summary>
    public void closeWithNoAnim()
    {
        this.transform.gameObject.SetActive(false);
        bagPanel.initBagPanel();
    }

    /// <summary>
    /// Scans the armor table row by row, parsing each `id` until it equals the bag item's id; the
    /// first match wins because of the break. Unlike the handheld, sword, shield and potion
    /// versions, it does not switch to the "NoSold" layout when `sellPrice` is 0.
    /// </summary>
    public void initArmorDetail()
    {
		
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> armors = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (var i=0; i<armors.Count; i++){
			Dictionary<string, string> a = armors[i];

			if(PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId){
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ a["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(a["name"]);
				
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
				// Rarity is 1-based in the table and the frame array is 0-based, so rarity 1 uses
				// `equipFrameSps[0]`; the rarity must be at least 1 and no greater than the array
				// length.
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				
				levelText.text = "LV." + bagItem.itemLevel;

                // Worked case with a ratio of 4: a buy price of 10 gives 2; a buy price of 3 gives
                // 0, which the next check raises to 1; a buy price of 0 stays 0 and makes the item
                // unsellable.
                int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
                sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }
				
				itemType.text = SDGameManager.T("Amor");
				
				itemHp.text = a["hp"];
				itemAtk.text = a["str"];
				itemMp.text = a["mp"];
				// `mgDamage` is parsed to an integer and turned back into text, while hp, str and
				// mp are shown as the raw CSV strings.
				itemMgDamage.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getInteger(a["mgDamage"]);

                // `setStatus` overwrites `itemDes` with text built from the row's secondary stats.
                setStatus(a);
                // The `type` column is turned into an armor type, cast to int and used to look up
                // the text naming the careers that suit this item.
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(a["type"]));

                break;
			}
		}

		// Runs after the scan, so the sell labels use the `sellPrice` just computed.
		refreshBtnStates ();
    }

    /// <summary>
    /// Reads the handheld table the same way as the armor version, then adds the unsellable layout
    /// and a special case for one fixed item id.
    /// </summary>
    public void initHandheldDetail()
    {
		
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> handhelds = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (var i=0; i<handhelds.Count; i++){
			Dictionary<string, string> a = handhelds[i];

			if(PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId){
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ a["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(a["name"]);
				
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				
				levelText.text = "LV." + bagItem.itemLevel;

				int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
				sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }
				
				itemType.text = SDGameManager.T("Weapon");
				
				itemHp.text = a["hp"];
				itemAtk.text = a["str"];
				itemMp.text = a["mp"];
				itemMgDamage.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getInteger(a["mgDamage"]);

                setStatus(a);
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(a["type"]));
                
                break;
			}
		}

		refreshBtnStates ();

		// In the zero-price case, the sell-all button that `refreshBtnStates` may have just shown
		// is hidden again, together with the price display.
		if (sellPrice == 0)
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("NoSold");
			sellOnePrice.gameObject.SetActive(false);
			sellAllBtn.gameObject.SetActive(false);
		}
		else
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("Sell1");
			refreshBtnStates ();
			sellOnePrice.gameObject.SetActive(true);
		}

        // Item id 9999 is matched literally. Because this block runs last, it replaces the stats,
        // the suit text and the description set earlier with a fixed translated description.
        if (bagItem.itemId == 9999)
        {
            statusPanel.gameObject.SetActive(false);
            suitCareerText.text = string.Empty;
            itemDes.text = SDGameManager.T("SpecialItem");
        } 
    }

    /// <summary>
    /// Swords are looked up in the handheld table, not in a table of their own. Apart from the
    /// item-type label, this mirrors `initHandheldDetail` without the 9999 special case.
    /// </summary>
    public void initSwordDetail()
    {

        statusPanel.gameObject.SetActive(true);
        List<Dictionary<string, string>> handhelds = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        for (var i = 0; i < handhelds.Count; i++)
        {
            Dictionary<string, string> a = handhelds[i];

            if (PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + a["image"]);
                itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(a["name"]);

                int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];

                levelText.text = "LV." + bagItem.itemLevel;

                int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
                sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }

                itemType.text = SDGameManager.T("Sword");

                itemHp.text = a["hp"];
                itemAtk.text = a["str"];
                itemMp.text = a["mp"];
                itemMgDamage.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getInteger(a["mgDamage"]);

                setStatus(a);
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(a["type"]));

                break;
            }
        }

        refreshBtnStates();

        if (sellPrice == 0)
        {
            useBtn.gameObject.SetActive(false);
            sellOneTitleText.text = SDGameManager.T("NoSold");
            sellOnePrice.gameObject.SetActive(false);
            sellAllBtn.gameObject.SetActive(false);
        }
        else
        {
            sellOneTitleText.text = SDGameManager.T("Sell1");
            refreshBtnStates();
            sellOnePrice.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shields also read the handheld table; this method matches the sword version except for the
    /// item-type key.
    /// </summary>
    public void initShieldDetail()
    {
        statusPanel.gameObject.SetActive(true);
        List<Dictionary<string, string>> handhelds = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        for (var i = 0; i < handhelds.Count; i++)
        {
            Dictionary<string, string> a = handhelds[i];

            if (PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + a["image"]);
                itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(a["name"]);

                int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];

                levelText.text = "LV." + bagItem.itemLevel;

                int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
                sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }

                itemType.text = SDGameManager.T("Shiled");

                itemHp.text = a["hp"];
                itemAtk.text = a["str"];
                itemMp.text = a["mp"];
                itemMgDamage.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getInteger(a["mgDamage"]);

                setStatus(a);
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(a["type"]));

                break;
            }
        }

        refreshBtnStates();

        if (sellPrice == 0)
        {
            useBtn.gameObject.SetActive(false);
            sellOneTitleText.text = SDGameManager.T("NoSold");
            sellOnePrice.gameObject.SetActive(false);
            sellAllBtn.gameObject.SetActive(false);
        }
        else
        {
            sellOneTitleText.text = SDGameManager.T("Sell1");
            refreshBtnStates();
            sellOnePrice.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stones come from their own table and get their suit-career text from the stone type lookups.
    /// Like armor, they never switch to the "NoSold" layout.
    /// </summary>
    public void initStoneDetail()
    {
		
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> stones = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (var i=0; i<stones.Count; i++){
			Dictionary<string, string> a = stones[i];
			
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId){
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ a["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(a["name"]);
				
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				
				levelText.text = "LV." + bagItem.itemLevel;
				
				int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
				sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }
				
				itemType.text = SDGameManager.T("Ring");
				
				itemHp.text = a["hp"];
				itemAtk.text = a["str"];
				itemMp.text = a["mp"];
				itemMgDamage.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getInteger(a["mgDamage"]);
                
                setStatus(a);
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(a["type"]));

                break;
			}
		}

		refreshBtnStates ();
    }

    /// <summary>
    /// With more than one unit, both labels are filled, for example `sellPrice` 5 and `itemNum` 3
    /// give 5 and 15, and sell-all is shown. With one unit or fewer, only the single price is
    /// shown. Both amounts are formatted by `BigNumber.getBigNumber`.
    /// </summary>
    public void refreshBtnStates()
    {
        if (bagItem.itemNum > 1)
        {
			sellOneText.text = string.Empty + BigNumber.getBigNumber(sellPrice);
            sellAllText.text = BigNumber.getBigNumber(sellPrice * bagItem.itemNum) + string.Empty;
            sellAllBtn.gameObject.SetActive(true);
        }
        else
        {
			sellOneText.text = BigNumber.getBigNumber(sellPrice) + string.Empty;
            sellAllBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Materials show no stat panel, since it stays hidden from the reset. Their sprite path is
    /// built from the item id rather than from an image column, and the `name` column is used
    /// directly as a translation key.
    /// </summary>
    public void initMaterialDetail()
    {
        List<Dictionary<string, string>> materials = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");

        for (var i = 0; i < materials.Count; i++)
        {
            Dictionary<string, string> a = materials[i];

            if (PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + bagItem.itemId);
                itemName.text = SDGameManager.T(a["name"]);

                int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];

                levelText.text = "LV." + bagItem.itemLevel;

                int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
                sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }

                itemType.text = SDGameManager.T("Material");

                itemDes.text = SDGameManager.T("MaterialDesText");
                
                // Badge materials use a format string where the rarity is inserted at `{0}`; a
                // rarity of 3 puts 3 into the translated sentence.
                if(a["materialType"]=="badge"){
                	itemDes.text = string.Format(SDGameManager.T("MaterialBadgeDesText"), rarity);
                }

                break;
            }
        }

        refreshBtnStates();
    }

    /// <summary>
    /// For potions, the sprite and name key come from the row. The row's `special` text is parsed
    /// into an effect and an amount, and the description is built from that text. The use button is
    /// only considered when the potion can be sold.
    /// </summary>
    public void initPotionDetail()
    {
        List<Dictionary<string, string>> potions = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");

        for (var i = 0; i < potions.Count; i++)
        {
            Dictionary<string, string> a = potions[i];

            if (PersistentSingleton<SDDataManager>.Instance.getInteger(a["id"]) == bagItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + a["image"]);
                itemName.text = SDGameManager.T("POTION_NAME_" + a["id"]);

                int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];

                // `parseSpecialStr` needs this text to contain a colon, because it reads the
                // second part of the split.
                specialStr = a["special"];
                parseSpecialStr();
                
                // Here the "LV." prefix goes through translation, while the equipment branches
                // concatenate it as a literal.
                levelText.text = SDGameManager.T("LV.") + bagItem.itemLevel;
                
                int tempPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(a["buyPrice-gold"]);
                sellPrice = tempPrice / SDConstants.sellPriceRatio;

                if (tempPrice != 0 && sellPrice <= 0)
                {
                    sellPrice = 1;
                }

                itemType.text = SDGameManager.T("Item");

                itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(a["des"]), specialStr);
                // Only the exact integer 1 counts as usable in game; any other parsed value leaves
                // the use button visible through `refreshhUseBtnState`.
                canUseInGame = PersistentSingleton<SDDataManager>.Instance.getInteger(a["canUseInGame"]) == 1 ? true : false;

                break;
            }
        }

        // When the potion is unsellable, the use button also stays hidden, because
        // `refreshhUseBtnState` is reached only in the sellable branch.
        if (sellPrice == 0)
        {
            useBtn.gameObject.SetActive(false);
            sellOneTitleText.text = SDGameManager.T("NoSold");
            sellOnePrice.gameObject.SetActive(false);
            sellAllBtn.gameObject.SetActive(false);
        }
        else
        {
            sellOneTitleText.text = SDGameManager.T("Sell1");
            refreshBtnStates();
            sellOnePrice.gameObject.SetActive(true);

            refreshhUseBtnState();
        }
    }

    /// <summary>
    /// Shows the use button when `canUseInGame` is false and hides it when it is true.
    /// </summary>
    public void refreshhUseBtnState()
    {
        if (canUseInGame)
        {
            useBtn.gameObject.SetActive(false);
        }
        else
        {
            useBtn.gameObject.SetActive(true);
        }
    }

    public void useBtnTapped()
    {
        showHeroesSelectPanel();
    }

    /// <summary>
    /// Resets the scale before the fade-in. It then sets the `SDGameManager` flags that mark a hero
    /// selection for potion use, before `heroesInit` and the scroll reset run on the panel's
    /// `SDHeroesSelect`.
    /// </summary>
    public void showHeroesSelectPanel()
    {
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.UsePotion;
        SDHeroesSelect SHS = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        SHS.heroesInit();
        SHS.resetScollViewPosition();
    }

    /// <summary>
    /// Takes one unit from both the local count and the stored data. It closes the detail when none
    /// are left, otherwise it refreshes the sell labels. Only then does it apply the effect, using
    /// the `potionFuncionName` and `param` left by the last `parseSpecialStr`; these fields survive
    /// the close.
    /// </summary>
    public void useOnePotionBtnTapped(int heroHashcode)
    {
        bagItem.itemNum--;

        PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, 1);

        if (bagItem.itemNum <= 0)
        {
            closeBtnTapped();
        }
        else
        {
            refreshBtnStates();
        }

        usePotionToStrenthenHero(heroHashcode);

        string popStr = SDGameManager.T("UseSuccess");
        SLPopoutController.CreatePopoutMessage(popStr, 901, null);
    }

    /// <summary>
    /// Matches the parsed function name exactly and passes `param` to the matching data-manager
    /// call. A name that matches none of these branches changes nothing, although the caller has
    /// already used up the potion.
    /// </summary>
    public void usePotionToStrenthenHero(int heroHashcode)
    {
        if (potionFuncionName == "addHPPermanent")
        {
            PersistentSingleton<SDDataManager>.Instance.addHeroPermanentHp(heroHashcode, param);
        }
        else if (potionFuncionName == "addSTRPermanent")
        {
            PersistentSingleton<SDDataManager>.Instance.addHeroPermanentStr(heroHashcode, param);
        }
        else if (potionFuncionName == "addDEFPermanent")
        {
            PersistentSingleton<SDDataManager>.Instance.addHeroPermanentDef(heroHashcode, param);
        }
        else if (potionFuncionName == "addMPPermanent")
        {
            PersistentSingleton<SDDataManager>.Instance.addHeroPermanentMp(heroHashcode, param);
        }
        else if (potionFuncionName == "addMgDamagePermanent")
        {
            PersistentSingleton<SDDataManager>.Instance.addHeroPermanentMgDamage(heroHashcode, param);
        }
        else if(potionFuncionName == "addExp")
        {
            PersistentSingleton<SDDataManager>.Instance.addKnightExp(heroHashcode, param);
        }
    }

    /// <summary>
    /// Does nothing at all when the price is 0. Otherwise it removes one unit through the call that
    /// fits `type`: potions and materials go through their consume methods. It then closes or
    /// refreshes, and credits `sellPrice` coins. The credit happens after `closeBtnTapped`, which
    /// does not change `sellPrice`.
    /// </summary>
    public void sellOneBtnTapped()
    {
        if (sellPrice == 0)
        {
            return;
        }
        bagItem.itemNum--;

        if (type == SDConstants.BagItemsType.Armor)
        {
            PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Handheld)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Sword)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Shield)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Stone)
        {
            PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Prop)
        {
            PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, 1);
        }
        else if (type == SDConstants.BagItemsType.Material)
        {
            PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, 1);
        }

        if (bagItem.itemNum <= 0)
        {
            closeBtnTapped();
        }
        else
        {
            refreshBtnStates();
        }

        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(sellPrice);

        string popStr = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(sellPrice);
        SLPopoutController.CreatePopoutMessage(popStr, 901, null);
    }

    /// <summary>
    /// Has no zero-price guard. The payout is `sellPrice` times the count before the sale, because
    /// `itemNum` is not lowered here. For example, a price of 4 with 5 units credits 20 coins, and
    /// then the panel closes.
    /// </summary>
    public void sellAllBtnTapped()
    {
        if (type == SDConstants.BagItemsType.Armor)
        {
            PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Handheld)
        {
           PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Sword)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Shield)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Stone)
        {
            PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Prop)
        {
            PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, bagItem.itemNum);
        }
        else if (type == SDConstants.BagItemsType.Material)
        {
            PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, bagItem.itemNum);
        }

        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(sellPrice * bagItem.itemNum);

        string popStr = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(sellPrice * bagItem.itemNum);
        SLPopoutController.CreatePopoutMessage(popStr, 901, null);

        closeBtnTapped();
    }

	/// <summary>
	/// Does not use `sellPrice`. It looks up the buy price again through `getItemBuyPrice` with the
	/// table name that fits `type`, and then removes the whole stack.
	/// </summary>
	public void quickSellAllBtnTapped()
	{
		int tempOldPrice = 0;

		if (type == SDConstants.BagItemsType.Armor)
		{
			PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, bagItem.itemNum);
			tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("armor",bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Handheld)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
			tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld",bagItem.itemId);
		}
        else if (type == SDConstants.BagItemsType.Sword)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
            tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld", bagItem.itemId);
        }
        else if (type == SDConstants.BagItemsType.Shield)
        {
            PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemNum);
            tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld", bagItem.itemId);
        }
        
		else if (type == SDConstants.BagItemsType.Stone)
		{
			PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, bagItem.itemNum);
			tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("stone",bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, bagItem.itemNum);
			tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("potion",bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, bagItem.itemNum);
			tempOldPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("material",bagItem.itemId);
		}
		
		// The division happens before the multiplication, so the remainder is dropped per unit.
		// With a ratio of 10, a buy price of 25 and 3 units give 2 × 3 = 6 coins. With a buy price
		// of 5, the result is 0 × 3 = 0, which the next check raises to 1 for the whole stack, not
		// 1 per unit.
		int realPrice = tempOldPrice / SDConstants.sellPriceRatio * bagItem.itemNum;
		
		if(tempOldPrice!=0 && realPrice<=0){
			realPrice = 1;
		}
		
		// If `type` matched none of the branches, `tempOldPrice` stays 0 and 0 coins are credited.
		PersistentSingleton<SDDataManager>.Instance.ChangeCoin(realPrice);

		string popStr = SDGameManager.T("GetCoins") + " " + BigNumber.getBigNumber(realPrice);
		SLPopoutController.CreatePopoutMessage(popStr, 901, null);

		// The detail closes without the fade, and the bag panel is rebuilt.
		closeWithNoAnim();
	}

    /// <summary>
    /// Splits on ':' and keeps the first part as the effect name and the second part, parsed, as
    /// the amount. Any further parts are ignored. The amount is then scaled by the data manager's
    /// percentage: "addHPPermanent:50" with a percentage of 20 gives 50 × 1.2 = 60.
    /// `Mathf.RoundToInt` rounds an exact .5 to the even integer.
    /// </summary>
    public void parseSpecialStr()
    {
        int mgDmgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();

        string[] functionArr = specialStr.Split(':');
        potionFuncionName = functionArr[0];
        param = PersistentSingleton<SDDataManager>.Instance.getInteger(functionArr[1]);

        param = Mathf.RoundToInt((float)param * (1.0f + (float)mgDmgPerc / 100.0f));
    }

    /// <summary>
    /// Parses the secondary-stat columns of an equipment row and lets `GetEquipDes` build the
    /// description from them. The row must contain every column read here, or the dictionary lookup
    /// throws.
    /// </summary>
    public void setStatus(Dictionary<string,string> s){
        int cri = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["cri"]).ToString());
        int criDamage = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["criDamage"]).ToString());
        int dodge = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["dodge"]).ToString());
        int dmgReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["dmgReduction"]).ToString());
        int dmgReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["dmgReflection"]).ToString());
        int goldRate = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["goldRate"]).ToString());
        int mgRate = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["mgRate"]).ToString());
        int hpRegenPerTurn = PersistentSingleton<SDDataManager>.Instance.getInteger(((object)s["hpRegenPerTurn"]).ToString());
        
        itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes(cri,criDamage,dodge,dmgReduction,dmgReflection,mgRate,hpRegenPerTurn);
        
        // When no stat produces text, a generic translated equipment description is shown instead
        // of an empty field.
        if(itemDes.text ==string.Empty){
        	itemDes.text = SDGameManager.T("EquipDesText");
        }
    }

}
