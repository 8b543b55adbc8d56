/*
 * Controls one locked group of bag slots for an item type. showUnlockItems shows the unlock
 * overlay with a price from getUnlockPrice. unlockBtnTapped spends that many coins, raises the
 * type's unlocked count in SDDataManager, and rebuilds the parent RTBagPanel so the change shows.
 * If coins are short, it shows a message and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using SL.SimpleDefense;

public class RTSingleBagGroup : MonoBehaviour {
	public Image unlockBgImage;
	public Transform unlockBtn;
	public Text priceText;

	public int unlockPrice;
	
	public SDConstants.UnlockItemType type;

	public Image[] bgImages;

	void Start () {
		
	}
	public void unlockBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.GetCoin() >= unlockPrice )
		{
			if(type ==  SDConstants.UnlockItemType.Hand)
			{
				PersistentSingleton<SDDataManager>.Instance.addHandheldUnlockedNum();
			}
			else if(type ==  SDConstants.UnlockItemType.Armor)
			{
				PersistentSingleton<SDDataManager>.Instance.addArmorUnlockedNum();
			}
			else if(type ==  SDConstants.UnlockItemType.Stone)
			{
				PersistentSingleton<SDDataManager>.Instance.addStoneUnlockedNum();
			}
			else if(type ==  SDConstants.UnlockItemType.Potion)
			{
				PersistentSingleton<SDDataManager>.Instance.addPotionUnlockedNum();
			}
			else if(type ==  SDConstants.UnlockItemType.Material)
			{
				PersistentSingleton<SDDataManager>.Instance.addMaterialUnlockedNum();
			}
			


			PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-unlockPrice);
			
			RTBagPanel bagPanel = this.GetComponentInParent<RTBagPanel>();
			bagPanel.initBagPanel();
			
			string result = SDGameManager.T("UnlockSuccess") ;
			
			SLPopoutController.CreatePopoutMessage(result, 901, null);
		}
		else{
			string result = SDGameManager.T("CoinsNotEnough")  ;
			
			SLPopoutController.CreatePopoutMessage(result, 901, null);
		}
	}

	public void showUnlockItems(int num)
	{
		unlockBgImage.gameObject.SetActive(true);
		unlockBtn.gameObject.SetActive(true);

		unlockPrice = getUnlockPrice(num );
		priceText.text = BigNumber.getBigNumber(unlockPrice) + string.Empty;
	}
	
	public void hideBgImage()
	{
		
		for(int i=0;i<bgImages.Length;i++)
		{
			// Each background is replaced with the Sprites/empty resource.
			bgImages[i].sprite  = Resources.Load<Sprite>("Sprites/empty");
		}
	}
	
	public void hideUnlockItems()
	{
		unlockBgImage.gameObject.SetActive(false);
		unlockBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// The price rises by 40000 every four slots past SDConstants.bagItemsStartNum, using integer
	/// division. At the start number it is 40000, 4 past gives 80000, 7 past is still 80000, and 8
	/// past gives 120000.
	/// </summary>
	public int  getUnlockPrice(int num)
	{
		return 40000 * ((num - SDConstants.bagItemsStartNum) / 4 + 1);
	}

	
}
