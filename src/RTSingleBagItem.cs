/*
 * Drives one slot in the bag grid. Each Init method looks up the item's row by id in that kind's
 * CSV table and fills the icon, name, level, rarity frame and count, storing the kind in type and
 * the id in itemId. Those two fields steer the rest. getSellPrice picks its price table from type,
 * refreshQuickSellPanel shows or hides the sell price overlay, and the two tap handlers hand this
 * slot to the detail panel found on the parent RTPageController. Nothing here writes itemNum, so
 * callers must assign it before an Init call for the count text and the sell price to match.
 * InitEmpty turns the slot into a blank, untappable one.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class RTSingleBagItem : MonoBehaviour
{
    public Image bgImg;
    public Image itemImg;
	public Text levelText;
	public Text itemName;
	public Text numText;
    /// <summary>
    /// Set by each Init method. It selects the price table in getSellPrice and is copied to the
    /// detail panel on a tap.
    /// </summary>
    public SDConstants.BagItemsType type;
    public int itemId;
    /// <summary>
    /// Stack size: it drives setNumText and multiplies the sell price, but no method in this class
    /// assigns it.
    /// </summary>
    public int itemNum;
    public int itemLevel;
    /// <summary>
    /// Both detail panels are looked up lazily from the parent RTPageController and cached, so the
    /// slot must sit under one when tapped.
    /// </summary>
    protected RTBagItemDetail bagItemDetail;
	protected RTPotionDetail potionDetail;
    public Transform quickSellPanel;
    public Text quickSellPriceText;

	void Start ()
	{
	}
	

    public void BtnTapped()
    {

		// While a game is running, a tap opens the potion detail for this slot; otherwise it opens
		// the general item detail.
		if (PersistentSingleton<SDGameManager>.Instance.isGaming) {
			if (potionDetail == null) {
				potionDetail = GetComponentInParent<RTPageController> ().potionDetail;
			}
			potionDetail.currPotion = this;
			potionDetail.initPotionDetail ();
		}
		else {
			if (bagItemDetail == null) {
				bagItemDetail = GetComponentInParent<RTPageController> ().itemDetailPanel;
			}

			// In quick-sell mode a plain tap does nothing, and selling goes through
			// quickSellBtnTapped instead; the panel reference above is still cached.
			if (PersistentSingleton<SDGameManager>.Instance.isQuickSellItems) {
				return;
			}
			// The detail panel is handed this slot's type and a reference to the slot itself
			// before it is initialised and faded in.
			bagItemDetail.type = type;
			bagItemDetail.bagItem = this;
			bagItemDetail.initBagItemDetail ();
			bagItemDetail.transform.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (bagItemDetail.transform);
		}
    }

	/// <summary>
	/// Shows the sell price overlay only for a real item while quick-sell mode is on; ids 0 and
	/// 9999, and any other mode, hide it. Every branch checks quickSellPanel for null, so slots
	/// without the overlay are left alone.
	/// </summary>
	public void refreshQuickSellPanel() {
		if (itemId == 0 || itemId == 9999) {
			if (quickSellPanel!=null) {
				quickSellPanel.gameObject.SetActive (false);
			}
		}
		else if (PersistentSingleton<SDGameManager>.Instance.isQuickSellItems && getSellPrice() != 0) {
			if (quickSellPanel != null) {
				quickSellPanel.gameObject.SetActive (true);
				quickSellPriceText.text = ""+BigNumber.getBigNumber(getSellPrice());
			}
		}
		else if (quickSellPanel != null) {
			quickSellPanel.gameObject.SetActive (false);
		}

	}
	/// <summary>
	/// Returns the total for the whole stack, not for one unit. Sword and Shield read the handheld
	/// price table like Handheld does, and Prop reads the potion table; any other type leaves the
	/// base price at 0.
	/// </summary>
	public int getSellPrice()
	{
		int sellPrice = 0;
		if (type == global::SDConstants.BagItemsType.Armor){
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("armor",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Handheld) {
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Sword) {
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Shield) {
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Stone) {
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("stone",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Prop) {
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("potion",itemId);
		}
		else if (type == global::SDConstants.BagItemsType.Material){
			sellPrice = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("material",itemId);
		}
		// Integer division runs before the multiply, so the remainder is lost per unit: with a
		// ratio of 4, a base price of 10 and 3 items, 10/4 = 2 and 2*3 = 6.
		int moneyGet = sellPrice/SDConstants.sellPriceRatio*itemNum;
		// A zero or negative result, for example from itemNum 0 or a base price below the ratio,
		// is raised to 1, so the method returns at least 1.
		if(moneyGet <= 0) {
			moneyGet = 1;
		}
		return moneyGet;
	}
	/// <summary>
	/// Sells through the detail panel, which is given this slot and its type before
	/// quickSellAllBtnTapped is called; outside quick-sell mode the tap is ignored.
	/// </summary>
	public void quickSellBtnTapped(){
		if (PersistentSingleton<SDGameManager>.Instance.isQuickSellItems) {
			if (bagItemDetail == null) {
				bagItemDetail = GetComponentInParent<RTPageController> ().itemDetailPanel;
			}
			bagItemDetail.type = type;
			bagItemDetail.bagItem = this;
			bagItemDetail.quickSellAllBtnTapped ();
		}
	}
    /// <summary>
    /// Each Init method follows the same steps: set type, show the count badge, enable the button,
    /// apply the default background, then scan for a row whose id column equals id as text. If no
    /// row matches, itemId and the visuals keep their old values, but the quick-sell panel is still
    /// refreshed.
    /// </summary>
    public void InitArmor(int id)
    {
        type = SDConstants.BagItemsType.Armor;
		// The badge is the count text's parent object. It is switched on here and left active by
		// InitEmpty, which only blanks the text.
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null)
		{
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dict["image"]);
				if (itemName) itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
				levelText.text = SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					// Table rarity starts at 1 while the frame array starts at 0, so rarity 3
					// picks equipFrameSps[2].
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				// Reads itemNum, so the stack size must already be set at this point.
				setNumText();

                break;
			}
		}

		// Runs after the scan so that it sees the new type and itemId.
		refreshQuickSellPanel ();
    }
	public void InitHandheld(int id)
    {
        type = SDConstants.BagItemsType.Handheld;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dict["image"]);
				if (itemName) itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
                    levelText.text = SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
				break;
			}
		}
		refreshQuickSellPanel ();
    }
	/// <summary>
	/// Swords and shields read the handheld table, the same as InitHandheld; only the stored type
	/// differs.
	/// </summary>
	public void InitSword(int id)
    {
        type = SDConstants.BagItemsType.Sword;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dict["image"]);
				if (itemName) itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
				levelText.text = SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
				break;
			}
		}
		refreshQuickSellPanel ();
    }

	public void InitShield(int id)
    {
        type = SDConstants.BagItemsType.Shield;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dict["image"]);
				if (itemName) itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
				levelText.text = SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
				break;
			}
		}

		refreshQuickSellPanel ();
    }
	/// <summary>
	/// Stones read the stone table but take their icon from the equipment image folder and their
	/// name from the equipment translation.
	/// </summary>
	public void InitStone(int id)
    {
        type = SDConstants.BagItemsType.Stone;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dict["image"]);
				if (itemName) itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
				levelText.text =SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
				break;
			}
		}

		refreshQuickSellPanel ();
    }
	/// <summary>
	/// Materials build the icon path from the id itself instead of an image column, and translate
	/// the name column directly.
	/// </summary>
	public void InitMaterial(int id)
    {
        type = SDConstants.BagItemsType.Material;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material"+id);
				if (itemName) itemName.text = SDGameManager.T(dict["name"]);
				levelText.text = SDGameManager.T("LV.") +dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
				break;
			}
		}

		refreshQuickSellPanel ();
	}
	/// <summary>
	/// Shows dropped materials. The count comes from num and is written as X followed by num even
	/// when it is 1, and itemNum is left unchanged. It does not touch the button or the quick-sell
	/// panel.
	/// </summary>
	public void InitDropMaterial(int id,int num){
		type = SDConstants.BagItemsType.Material;
		numText.transform.parent.gameObject.SetActive(true);
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0 ; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite> ("Sprites/Material_assets/material"+id);
				if (itemName) itemName.text = SDGameManager.T(dict["name"]);
				levelText.text = SDGameManager.T("LV.") +dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				numText.text = "X" +num;
				break;
			}
		}
	}
	/// <summary>
	/// Potions read the potion table, and their name comes from a translation key built from the
	/// id.
	/// </summary>
	public void InitProps(int id)
	{
        type = SDConstants.BagItemsType.Prop;
		numText.transform.parent.gameObject.SetActive(true);
		GetComponent<Button>().enabled = true;
		if (bgImg != null) {
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[0];
		}

		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i = 0; i < armorlist.Count; i++) {
			var dict = armorlist[i];

			if (dict["id"] == id.ToString()) {
				itemId = id;
                itemImg.sprite = Resources.Load<Sprite> ("Sprites/PotionImage/" + dict["image"]);
				if (itemName) itemName.text = SDGameManager.T("POTION_NAME_" + id);
				levelText.text = SDGameManager.T("LV.") + dict["level"];
				if (bgImg != null) {
					int rarity = getInteger(dict["rarity"])-1;
					bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity];
				}
				setNumText();
                break;
			}
		}

		if (getSellPrice() == 0) {
			quickSellPanel.gameObject.SetActive (false);
		}
		else {
			refreshQuickSellPanel ();
		}
        
    }
    /// <summary>
    /// Clears the slot to the empty look. itemId is zeroed before refreshQuickSellPanel so that
    /// call hides the overlay; type keeps its previous value.
    /// </summary>
    public void InitEmpty()
    {
        itemId = 0;
		itemImg.sprite = Resources.Load<Sprite> ("Sprites/empty");
		GetComponent<Button>().enabled = false;
		refreshQuickSellPanel ();
		levelText.text = "";
		numText.text ="";
		if (bgImg != null)
		{
			bgImg.sprite = PersistentSingleton<SLEffectManager>.Instance.bagItemBgSps[1];
		}
		if (itemName != null) {
			itemName.text = "";
		}
    }
	/// <summary>
	/// A stack of 1 or fewer shows no count.
	/// </summary>
	public void setNumText() {
		if (itemNum > 1) {
			numText.text = "X" + itemNum;
		} else {
			numText.text ="";
		}
	}
	/// <summary>
	/// Returns 0 for null, empty or non-numeric text: "12" gives 12 and "abc" gives 0.
	/// </summary>
	public int getInteger(string s) {
		int rtNum = 0;
		int testNum;
		if (s != null && s != string.Empty && int.TryParse(s, out testNum)) {
			rtNum = int.Parse (s);
		}
		return rtNum;
	}
}
