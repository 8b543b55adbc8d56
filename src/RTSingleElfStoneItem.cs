/*
 * Represents one relic offered in the elf-stone store. InitElfStoneItem must run after itemId and
 * isSold are set, because it finds the relic row by itemId, fills the visuals and caches buyPrice
 * and the effect string. A buy checks and spends elf stones, marks the relic owned and applies its
 * effect through addRelicEffects. It then calls initElfStorePanel on the parent store panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSingleElfStoneItem : MonoBehaviour
{
	public int itemId;
	public int itemRarity;
	public int itemLevel;

	public int buyPrice;
	public bool isSold;

	public RTElfStorePanel elfStorePanel;
    public Image itemImg;
	public Text levelText;
	public Text itemName;
	public Text buyPriceText;
	public Button buyButton;
	public Image frameImg;

	/// <summary>
	/// Effect text from the relic row's special column, in the form name:amount; only
	/// InitElfStoneItem sets it, so buying before init has nothing to parse.
	/// </summary>
	private string specialStr;

	void Start ()
	{
	}

	/// <summary>
	/// Opens the shared detail view on the parent RTElfStorePanel and points it at this slot. The
	/// panel is found and cached on first use.
	/// </summary>
	public void BtnTapped()
    {
		if (elfStorePanel == null) {
			elfStorePanel = GetComponentInParent<RTElfStorePanel> ();
		}
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (elfStorePanel.elfstoneItemDetail.transform);
		elfStorePanel.elfstoneItemDetail.equipItem = this;
		elfStorePanel.elfstoneItemDetail.initStoreItemDetail ();
	}

	public void buyBtnTapped(){
		// The price, read from the buyPrice-gold column, is compared against and deducted from the
		// elf-stone balance.
		if (PersistentSingleton<SDDataManager>.Instance.getElfStoneNum () >= buyPrice) {
			PersistentSingleton<SDDataManager>.Instance.changeElfStoneNum (-buyPrice);
			PersistentSingleton<SDDataManager> .Instance.setRelicOwned(itemId);
			string s = SDGameManager.T("PurchaseSuccess");
			SLPopoutController.CreatePopoutMessage (s, 901);
			addRelicEffects ();
			if (elfStorePanel == null) {
				elfStorePanel = GetComponentInParent<RTElfStorePanel> ();
			}
			elfStorePanel.initElfStorePanel ();
		}
		else{
			string s = SDGameManager.T("ElfStoneNotEnough");
			SLPopoutController.CreatePopoutMessage (s, 901);
		}
	}
	/// <summary>
	/// Splits specialStr at the colon, so "addHPPercentage:10" calls addHpPerc(10). A key other
	/// than the five listed changes nothing.
	/// </summary>
	public void addRelicEffects(){
		string[] arraySplitComma = specialStr.Split (':');
		int num = PersistentSingleton<SDDataManager>.Instance.getInteger (arraySplitComma [1]);
		if (arraySplitComma [0] == "addHPPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addHpPerc (num);
		} else if (arraySplitComma [0] == "addSTRPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addStrPerc (num);
		} else if (arraySplitComma [0] == "addMPPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addMpPerc (num);
		} else if (arraySplitComma [0] == "addMgDamagePercentage") {
			PersistentSingleton<SDDataManager>.Instance.addMgDmgPerc (num);
		} else if (arraySplitComma [0] == "addGoldPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addGoldPerc (num);
		}
	}

	public void InitElfStoneItem()
	{
        var relicList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("relic");
		for (int i = 0 ; i < relicList.Count; i++) {
			var dict = relicList[i];

			if (dict["id"] == itemId.ToString()) {
				itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]);

                itemImg.sprite = Resources.Load<Sprite>("Sprites/RelicImage/" + dict["image"]);

				if (itemName) itemName.text = SDGameManager.T("RELIC_NAME_" +itemId);

				levelText.text = SDGameManager.T("LV.") +itemLevel;
				itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
				buyPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["buyPrice-gold"]);
				specialStr = dict["special"];

				// isSold only takes effect when a price label exists. A sold relic disables the
				// buy button and shows the Sold text instead of a price.
				if (buyPriceText != null) {
					if (isSold == true) {
						buyButton.enabled = false;
						buyPriceText.text = SDGameManager.T("Sold");
					}
					else {
						buyPriceText.text =""+BigNumber.getBigNumber(buyPrice);
						buyButton.enabled = true;
					}
				}
				break;
			}
		}

	}
}
