/*
 * One row of the material exchange screen, trading a mine resource (wood, stone or copper) for a
 * material. initExchangeItem reads the target material's row to learn which resource it costs and
 * how much. Every shown and charged amount is then scaled by dispatchExchange.ratio, which must be
 * assigned before init. exchangeBtnTapped checks the balance of that resource, spends it, adds the
 * material and sets a PlayerPrefs flag, then refreshes the owned count whether or not the exchange
 * succeeded.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSingleExchangeItem : MonoBehaviour {
	public RTDispatchExchange dispatchExchange;

	public SDConstants.MineType type;
	public Image materialImg;
	public Text materialNameText;
	public Text materialNumText;

	public int exchangeId;
	public Image exchangeImg;
	public Text echangeNumText;
	public Text echangeOwnNumText;
	public Text echangeNameText;


	/// <summary>
	/// Base resource cost per exchange, replaced by the row's exchangeNum column in
	/// initExchangeItem. exchangeNum below is the base yield and keeps its default of 1 in this
	/// class.
	/// </summary>
	public int materialNum =100;
	public int exchangeNum =1;

	void Start () {
	
	}

	public void initExchangeItem(int id){
		var armorlist = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		int nameTransNum = 0;
		for (int i = 0; i < armorlist.Count; i++) {
			var dict = armorlist [i];

			// Ids are compared as parsed integers here, unlike the string comparison in the bag
			// slot. If no row matches, the row keeps its previous contents.
			if (id == PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"])) {
				exchangeId = id;
				refreshNumOwned ();
				// The exchangeType column holds the MineType value as an integer. A value matching
				// none of the three resources leaves the cost icon unset and makes the exchange
				// button do nothing.
				type = (SDConstants.MineType)PersistentSingleton<SDDataManager>.Instance.getInteger(dict["exchangeType"]);
				materialNum = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["exchangeNum"]);
				setMaterialImg ();
				// Shown amounts include the ratio: a cost of 100 with ratio 3 shows X300, and the
				// yield of 1 shows X3.
				materialNumText.text = "X" + materialNum*dispatchExchange.ratio;

				setExchangeImg ();
				echangeNameText.text = dict ["name"];
				echangeNumText.text = "X" + exchangeNum*dispatchExchange.ratio;

				break;
			}
		}
	}
	public void setMaterialImg(){
		if (type == SDConstants.MineType.WoodMine) {
			materialImg.sprite =  Resources.Load<Sprite> ("Sprites/MaterialImage/wood");
			materialNameText.text = SDGameManager.T("Wood");
		}
		else if (type == SDConstants.MineType.StoneMine) {
			materialImg.sprite =  Resources.Load<Sprite> ("Sprites/MaterialImage/stone");
			materialNameText.text = SDGameManager.T("Stone");
		}
		else if (type == SDConstants.MineType.CopperMine) {
			materialImg.sprite =  Resources.Load<Sprite> ("Sprites/MaterialImage/copper");
			materialNameText.text = SDGameManager.T("Copper");
		}
	}
	public void setExchangeImg(){
		exchangeImg.sprite =  Resources.Load<Sprite> ("Sprites/Material_assets/material"+exchangeId);
	}
	public void showMaterialNotEnought(){
		string s = SDGameManager.T ("ResourcesNotEnough");
		SLPopoutController.CreatePopoutMessage (s, 901);
	}
	/// <summary>
	/// Each branch charges materialNum*ratio of its resource and grants exchangeNum*ratio of the
	/// material, and only when the balance covers the full cost.
	/// </summary>
	public void exchangeBtnTapped(){
		if (type == SDConstants.MineType.WoodMine) {
			int woodNum = materialNum*dispatchExchange.ratio;
			if (PersistentSingleton<SDDataManager>.Instance.getWoodNum () >=woodNum) {
				PersistentSingleton<SDDataManager>.Instance.changeWoodNum (-woodNum);
				PersistentSingleton<SDDataManager>.Instance.addMaterial(exchangeId,exchangeNum*dispatchExchange.ratio);
				string s = SDGameManager.T ("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage (s, 901);
				PlayerPrefs.SetInt ("ExchangeMaterialState",1);
			}
			else{
				showMaterialNotEnought ();
			}
		}
		else if (type == SDConstants.MineType.StoneMine) {
			int stoneNum = materialNum*dispatchExchange.ratio;
			if (PersistentSingleton<SDDataManager>.Instance.getStoneNum () >=stoneNum) {
				PersistentSingleton<SDDataManager>.Instance.changeStoneNum (-stoneNum);
				PersistentSingleton<SDDataManager>.Instance.addMaterial(exchangeId,exchangeNum*dispatchExchange.ratio);
				string s = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage (s, 901);
				PlayerPrefs.SetInt ("ExchangeMaterialState",1);
			}
			else{
				showMaterialNotEnought ();
			}
		}
		else if (type == SDConstants.MineType.CopperMine) {
			int copperNum = materialNum*dispatchExchange.ratio;
			if (PersistentSingleton<SDDataManager>.Instance.getCopperNum () >=copperNum) {
				PersistentSingleton<SDDataManager>.Instance.changeCopperNum (-copperNum);
				PersistentSingleton<SDDataManager>.Instance.addMaterial(exchangeId,exchangeNum*dispatchExchange.ratio);
				string s = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage (s, 901);
				PlayerPrefs.SetInt ("ExchangeMaterialState",1);
			}
			else{
				showMaterialNotEnought ();
			}
		}
		// Runs after success or failure, so the shown owned count matches the stored total.
		refreshNumOwned ();
	}
	/// <summary>
	/// The MaterialNumOwned translation is used as a format string, with the owned count passed as
	/// argument {0}.
	/// </summary>
	public void refreshNumOwned(){
		echangeOwnNumText.text = string.Format( SDGameManager.T("MaterialNumOwned"),PersistentSingleton<SDDataManager>.Instance.getMaterialNum (exchangeId));
	}
}
