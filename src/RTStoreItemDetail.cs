/*
 * Shows the detail popup for one store entry held in equipItem. initStoreItemDetail sets the
 * frame, the level and the default buttons, then dispatches on the item's ForgeType. Each type
 * routine scans its CSV table for the row with the item's id and fills the name, image, type and
 * stats. Potions and materials are bought with coins through buyBtn and hide the stat panel, while
 * armor, handheld and stone items use gems through buyGemBtn. Each type routine ends in
 * refreshBtnStates, and buyBtnTapped checks the balance, hands the purchase to equipItem, then
 * closes and refreshes the store panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RTStoreItemDetail : MonoBehaviour
{
    //装备对象
    public SDSingleEquipItem equipItem;
    //等级文本(10级)
    public Text levelText;
    //购买价格金币文本
    public Text buyPriceText;
    //购买价格钻石文本
    public Text buyGemPriceText;
    //装备名称文本
    public Text itemName;
    //装备类型文本
    public Text itemType;
    //装备图片
    public Image itemImg;
	//品质图片
	public Image frameImg;
    //装备描述
    public Text itemDes;
    //血量
    public Text itemHp;
    //攻击力
    public Text itemAtk;
    //魔力
    public Text itemMp;
    //魔攻
    public Text itemMgDamage;
    //购买按钮
    public Button buyBtn;
    //钻石购买按钮
    public Button buyGemBtn;
    //商城面板
    public RTStorePanel storePanel;
    //属性面板
    public Transform statusPanel;
    //玩家信息
    public SLPlayerInfoController playerInfoController;
    //套装职业文本
    public Text suitCareerText;

    void Start()
    {
    }

    #region 业务逻辑

	/// <summary>
	/// 改变 属性描述
	/// </summary>
	/// <param name="s">S.</param>
	public void setStatus(Dictionary<string,string> s){

		// Reads secondary stats from the same table row. Each key must exist in the row, or the
		// dictionary lookup throws.
		int cri = SDDataManager.Instance.getInteger(s["cri"].ToString());
		int criDamage = SDDataManager.Instance.getInteger(s["criDamage"].ToString());
		
		int dodge = SDDataManager.Instance.getInteger(s["dodge"].ToString());
		int dmgReduction = SDDataManager.Instance.getInteger(s["dmgReduction"].ToString());
		int dmgReflection = SDDataManager.Instance.getInteger(s["dmgReflection"].ToString());
		int goldRate = SDDataManager.Instance.getInteger(s["goldRate"].ToString());

		int mgRate = SDDataManager.Instance.getInteger(s["mgRate"].ToString());
		int hpRegenPerTurn = SDDataManager.Instance.getInteger(s["hpRegenPerTurn"].ToString());

		// GetEquipDes builds the text from these values. An empty result falls back to the generic
		// localized description below.
		itemDes.text = SDDataManager.Instance.GetEquipDes (cri, criDamage, dodge, dmgReduction, 
			dmgReflection, 
			mgRate, hpRegenPerTurn);


		if (itemDes.text == string.Empty) {
			itemDes.text =  SDGameManager.T ("EquipDesText");
			//描述
		}
	}

    /// <summary>
    /// 初始化面板,根据不同的材料类型
    /// </summary>
    public void initStoreItemDetail()
    {
        // The defaults assume equipment: stat panel shown, gem button shown, coin button hidden.
        // The potion and material branches flip these.
        statusPanel.gameObject.SetActive(true);
        suitCareerText.text = string.Empty;

		// itemRarity counts from 1, so rarity n uses frame n-1. The type routines set the frame
		// and level again once their row is found.
		frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
		//等级
		levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

        buyBtn.gameObject.SetActive(false);
        buyGemBtn.gameObject.SetActive(true);
        // A type that matches none of these branches keeps the defaults and never reaches
        // refreshBtnStates.
        if (equipItem.type == SDConstants.ForgeType.Armor)
        {
            initArmorDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Handheld)
        {
            initHandheldDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Stone)
        {
            initStoneDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Potion)
        {
            statusPanel.gameObject.SetActive(false);
            buyBtn.gameObject.SetActive(true);
            buyGemBtn.gameObject.SetActive(false);
            initPotionDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Material)
        {
            statusPanel.gameObject.SetActive(false);
            buyBtn.gameObject.SetActive(true);
            buyGemBtn.gameObject.SetActive(false);
            initMaterialDetail();
        }
    }

    //初始化 盔甲
    public void initArmorDetail()
    {
        // Only the first row whose id equals itemId is used. If no row matches, the image and
        // texts keep the previous item's values, but the buttons are still refreshed.
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("armor");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == equipItem.itemId)
            {
                //图片
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + gInfo["image"]);
                //名称
                itemName.text = SDDataManager.Instance.getEquipNameTranslation(gInfo["name"]);
                //装备类型
                itemType.text = "盔甲";
                //血量
                itemHp.text = "" + SDDataManager.Instance.getInteger(gInfo["hp"]);
                //攻击力
                itemAtk.text = "" + SDDataManager.Instance.getInteger(gInfo["str"]);
                //魔力
                itemMp.text = "" + SDDataManager.Instance.getInteger(gInfo["mp"]);
                //魔攻
                itemMgDamage.text = "" + SDDataManager.Instance.getInteger(gInfo["mgDamage"]);

				frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
				
				//等级
				levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

				// setStatus builds the description from extra columns of this row. The suit text
				// below comes from the row's type string, mapped to its enum and then to text.
				setStatus (gInfo);

                //职业类型
                suitCareerText.text = SDDataManager.Instance.getArmorSuitCareerText(
                    (int)SDDataManager.Instance.getArmorTypeByString(gInfo["type"]));
                break;
            }
        }

        refreshBtnStates();
    }

    //初始化手持装备
    public void initHandheldDetail()
    {
        // Uses the same lookup as initArmorDetail, against the handheld table and with handheld
        // suit text.
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("handheld");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];

            if (SDDataManager.Instance.getInteger(gInfo["id"]) == equipItem.itemId)
            {
                //图片
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + gInfo["image"]);
                //名称
                itemName.text = SDDataManager.Instance.getEquipNameTranslation(gInfo["name"]);
                //装备类型
                itemType.text = "手持";
                //血量
                itemHp.text = "" + SDDataManager.Instance.getInteger(gInfo["hp"]);
                //攻击力
                itemAtk.text = "" + SDDataManager.Instance.getInteger(gInfo["str"]);
                //魔力
                itemMp.text = "" + SDDataManager.Instance.getInteger(gInfo["mp"]);
                //魔攻
                itemMgDamage.text = "" + SDDataManager.Instance.getInteger(gInfo["mgDamage"]);

				frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
				
				//等级
				levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

				setStatus (gInfo);
                //套装职业描述
                suitCareerText.text = SDDataManager.Instance.getHandheldSuitCareerText(
                    (int)SDDataManager.Instance.getHandheldTypeByString(gInfo["type"]));
                break;
            }
        }

        refreshBtnStates();
    }

    //初始化宝石(宝石对应的表为饰品表)
    public void initStoneDetail()
    {
        // Uses the same lookup as initArmorDetail, against the stone table and with stone suit
        // text.
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("stone");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == equipItem.itemId)
            {
                //图片
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + gInfo["image"]);
                //名称
                itemName.text = SDDataManager.Instance.getEquipNameTranslation(gInfo["name"]);
                //装备类型
                itemType.text = "饰品";
                //血量
                itemHp.text = "" + SDDataManager.Instance.getInteger(gInfo["hp"]);
                //攻击力
                itemAtk.text = "" + SDDataManager.Instance.getInteger(gInfo["str"]);
                //魔力
                itemMp.text = "" + SDDataManager.Instance.getInteger(gInfo["mp"]);
                //魔攻
                itemMgDamage.text = "" + SDDataManager.Instance.getInteger(gInfo["mgDamage"]);

				frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
				
				//等级
				levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

				setStatus (gInfo);

                //套装描述
                suitCareerText.text = SDDataManager.Instance.getStoneSuitCareerText(
                    (int)SDDataManager.Instance.getStoneTypeByString(gInfo["type"]));
                break;
            }
        }

        refreshBtnStates();
    }

    //初始化药水
    public void initPotionDetail()
    {
        // Potions have no stat panel. The name comes from a translation key built from the item
        // id, and the description from the row's des and special columns.
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("potion");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == equipItem.itemId)
            {
                //图片
                itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + gInfo["image"]);
                //名称                 
                itemName.text = SDGameManager.T("POTION_NAME_" + equipItem.itemId);
                //药水类型
                itemType.text = "药水";

                //等级
                levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

				frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
				
				//药水描述
                itemDes.text = SDDataManager.Instance.GetPotionDes(SDGameManager.T(gInfo["des"]), gInfo["special"]);
                break;
            }
        }

        refreshBtnStates();
    }

    //初始化材料
    public void initMaterialDetail()
    {
        // The sprite path is built from equipItem.itemId directly, not from an image column.
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("material");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == equipItem.itemId)
            {
                //图片
                itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + equipItem.itemId);
                //名称
                itemName.text = SDGameManager.T(gInfo["name"]);
                //等级
                int rarity = SDDataManager.Instance.getInteger(gInfo["rarity"]);
                //材料类型
                itemType.text = "材料";
                //材料描述
                itemDes.text = SDGameManager.T("MaterialDesText");
                // Badge materials replace the generic description with one formatted with the
                // row's rarity, which is used only here. The frame still uses
                // equipItem.itemRarity.
                if (gInfo["materialType"] == "badge")
                {
                    //勋章描述
                    itemDes.text = string.Format(SDGameManager.T("MaterialBadgeDesText"), rarity);
                }

				frameImg.sprite = PersistentSingleton<SLEffectManager> .Instance.equipFrameSps[equipItem.itemRarity-1];
				
				
				break;
            }
        }

        refreshBtnStates();
    }

    /// <summary>
    /// 刷新购买按钮状态
    /// </summary>
    public void refreshBtnStates()
    {
        //是药水或材料时使用金币购买
        if (equipItem.type == SDConstants.ForgeType.Potion || equipItem.type == SDConstants.ForgeType.Material)
        {
            // The coin price is formatted through BigNumber.getBigNumber, while the gem price
            // below is shown as the raw number.
            if (equipItem.isSold)
            {
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
                buyPriceText.text = "" + BigNumber.getBigNumber(equipItem.buyPrice);
            }
        }
        else
        {
            // Sold equipment hides the gem button. The coin button was already hidden by
            // initStoreItemDetail, so no purchase button remains.
            if (equipItem.isSold)
            {
                buyGemBtn.gameObject.SetActive(false);
            }
            else
            {
                buyGemBtn.gameObject.SetActive(true);
                buyGemPriceText.text = "" + equipItem.buyGemPrice;
            }
        }
    }
    #endregion

    #region 回调
    //点击购买商品回调
    public void buyBtnTapped()
    {
        // The balance is checked here before equipItem.buyBtnTapped carries out the purchase. On
        // success the detail closes, which also refreshes the store goods.
        if (equipItem.type == SDConstants.ForgeType.Potion || equipItem.type == SDConstants.ForgeType.Material)
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= equipItem.buyPrice)
            {
                equipItem.buyBtnTapped();
                closeBtnTapped();
            }
            else
            {
                string hint2 = SDGameManager.T("CoinsNotEnough");
                SLPopoutController.CreatePopoutMessage(hint2, 901, null);
            }
        }
        else
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= equipItem.buyGemPrice)
            {
                equipItem.buyBtnTapped();
                closeBtnTapped();
            }
            else
            {
                string hint2 = SDGameManager.T("DiamondNotEnough");
                // A gem shortfall also opens the purchase store through playerInfoController
                // before the popup. A coin shortfall only shows the popup.
                playerInfoController.inPurchaseStoreBtnTapped();
                SLPopoutController.CreatePopoutMessage(hint2, 901, null);
            }

        }
    }

    //点击关闭页面回调
    public void closeBtnTapped()
    {
        // updateGoods runs every time the detail closes, whether or not anything was bought.
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        //重新刷新商城界面的商品
        storePanel.updateGoods();
    }
    #endregion
}
