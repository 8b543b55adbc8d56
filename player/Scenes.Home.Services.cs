// HomeScene's services: the in-app store (RTPurchasePanel) with its purchaser (RTIPAManager) and the
// receiver of the phone's pay answers (ShopListener), the double-coin offer, the push scheduler, the
// autosave, and on the settings panel the cloud save (account tab), the push switch and the redeem code.
// The ad buttons are built with the panels they sit on (watch-ads, forge, store, hire).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the store, the double-coin offer, push scheduling and autosave under the canvas, then
	/// the cloud save, push switch and redeem parts under the settings panel. BuildHome runs it
	/// after HomeBattle through HomeProgress and before HomeMain, so the settings panel is found
	/// only if one of those earlier parts already added it.
	/// </summary>
	static partial void HomeServices(Transform canvas)
	{
		// The store, opened by the top bar's store button.
		RTPurchasePanel purchase = Builder.Add<RTPurchasePanel>("RTPurchasePanel", canvas, false);
		// The purchaser is created once and reached two ways: through the store's purchaser field
		// and through the double-coin buy button's lambda, so both buy through the same
		// RTIPAManager.
		RTIPAManager purchaser = Builder.Add<RTIPAManager>("RTIPAManager", canvas);
		purchase.purchaser = purchaser;
		// ShopListener only gets a reference to the store panel, which it uses when the phone's
		// pay answers arrive.
		Builder.Add<ShopListener>("ShopListener", canvas).purchasePanel = purchase;
		Button("buyGem50Btn", purchase.transform, purchase.buyGem50);
		Button("buyGem300Btn", purchase.transform, purchase.buyGem300);
		Button("buyGem800Btn", purchase.transform, purchase.buyGem800);
		Button("VIPBtn", purchase.transform, purchase.VIPBtnTapped);
		Button("resumeBtn", purchase.transform, purchase.resumeBtnTapped);
		// Each exchange button gets its own Text child showing the coin amount; the Text goes on
		// the panel while the button itself calls the matching exchange method.
		purchase.gem10ChangeCoinNum = Builder.Add<Text>("gem10ChangeCoinNum", Button("exchange10Btn", purchase.transform, purchase.exchangeFor1000Coin).transform);
		purchase.gem100ChangeCoinNum = Builder.Add<Text>("gem100ChangeCoinNum", Button("exchange100Btn", purchase.transform, purchase.exchangeFor10000Coin).transform);
		purchase.gem1000ChangeCoinNum = Builder.Add<Text>("gem1000ChangeCoinNum", Button("exchange1000Btn", purchase.transform, purchase.exchangeFor100000Coin).transform);
		purchase.ticketContentText = Builder.Add<Text>("ticketContentText", Button("ticketInfoBtn", purchase.transform, purchase.createTicketInfoPopout).transform);
		// noviceGift is a child object built with false, like the panel; its image, cooldown text,
		// content text and buy button all hang under it rather than under the panel.
		purchase.noviceGift = Builder.Object("noviceGift", purchase.transform, false).transform;
		purchase.noviceGiftImg = Builder.Add<Image>("noviceGiftImg", purchase.noviceGift);
		purchase.cdTimeText = Builder.Add<Text>("cdTimeText", purchase.noviceGift);
		purchase.noviceContentText = Builder.Add<Text>("noviceContentText", purchase.noviceGift);
		Button("buyNoviceGiftBtn", purchase.noviceGift, purchase.buyNoviceGift);
		Button("closeBtn", purchase.transform, purchase.closeBtnTapped);

		// 24 h double coins: the home button, its store, bought through the purchaser (product_10).
		RTDoubleCoinPanel doubleCoin = Builder.Add<RTDoubleCoinPanel>("RTDoubleCoinPanel", canvas);
		doubleCoin.doubleCoinBtn = Button("doubleCoinBtn", doubleCoin.transform, doubleCoin.doubleCoinBtnTapped).transform;
		doubleCoin.cdBtnText = Builder.Add<Text>("cdBtnText", doubleCoin.doubleCoinBtn);
		doubleCoin.doubleCoinStore = Builder.Object("doubleCoinStore", doubleCoin.transform, false).transform;
		// The lambda captures the local purchaser, so this button keeps buying product_10 through
		// this instance even if purchase.purchaser is later reassigned.
		doubleCoin.buyBtn = Button("buyBtn", doubleCoin.doubleCoinStore, () => purchaser.BuyProductID(SDConstants.product_10));
		// The grayscale effect sits on the buy button's own object, next to its price text child.
		doubleCoin.grayScale = doubleCoin.buyBtn.gameObject.AddComponent<_2dxFX_GrayScale>();
		doubleCoin.priceText = Builder.Add<Text>("priceText", doubleCoin.buyBtn.transform);
		doubleCoin.cdBtnText2 = Builder.Add<Text>("cdBtnText2", doubleCoin.doubleCoinStore);
		Button("closeBtn", doubleCoin.doubleCoinStore, doubleCoin.closeBtnTapped);

		Builder.Add<RTPushManager>("RTPushManager", canvas);
		// Looking up RTSaveDataPerMin first means a second autosave is not added when the canvas
		// already has one.
		if (Builder.Find<RTSaveDataPerMin>(canvas.gameObject) == null) Builder.Add<RTSaveDataPerMin>("RTSaveDataPerMin", canvas);

		// On the settings panel: the basic and account tabs (cloud save), push on/off, redeem a code.
		RTSettingPanel setting = Builder.Find<RTSettingPanel>(canvas.gameObject);
		// Without a settings panel, the save, push and redeem parts are placed directly under the
		// canvas instead.
		Transform settings = setting != null ? setting.transform : canvas;
		RTSaveManager save = Builder.Add<RTSaveManager>("RTSaveManager", settings);
		// Each tab button gets an Image added and kept on the save manager, one per tab.
		save.basicSettingImg = Button("basicSettingBtn", save.transform, save.basicSettingBtnTapped).gameObject.AddComponent<Image>();
		save.accountSettingImg = Button("accountSettingBtn", save.transform, save.accountSettingBtnTapped).gameObject.AddComponent<Image>();
		save.savePanel = Builder.Object("savePanel", save.transform, false).transform;
		save.loginBtn = Button("loginBtn", save.savePanel, save.loginBtnTapped).transform;
		save.accountBtn = Button("accountBtn", save.savePanel, save.logoutBtnTapped).transform;
		save.accountText = Builder.Add<Text>("accountText", save.accountBtn);
		Button("uploadBtn", save.savePanel, save.uploadBtnTapped);
		Button("downloadBtn", save.savePanel, save.downloladBtnTapped);
		save.loadingPanel = Builder.Object("loadingPanel", save.transform, false).transform;

		RTAndroidPush push = Builder.Add<RTAndroidPush>("RTAndroidPush", settings);
		// The push state text is a child of the push button itself.
		push.stateText = Builder.Add<Text>("stateText", Button("pushBtn", push.transform, push.pushBtnTapped).transform);

		RTRedeem redeem = Builder.Add<RTRedeem>("RTRedeem", settings);
		Button("redeemBtn", redeem.transform, redeem.showRedeemPanel);
		redeem.redeemPanel = Builder.Object("redeemPanel", redeem.transform, false).transform;
		redeem.inputField = Builder.Add<InputField>("redeemInput", redeem.redeemPanel);
		redeem.text = Builder.Add<Text>("redeemText", redeem.redeemPanel);
		Button("confirmRedeemBtn", redeem.redeemPanel, redeem.redeemBtnTapped);
		Button("closeRedeemBtn", redeem.redeemPanel, redeem.hideRedeemPanel);
		// LoadingPanel is a sibling of redeemPanel, not a child of it, so it sits directly under
		// the redeem object.
		redeem.LoadingPanel = Builder.Object("LoadingPanel", redeem.transform, false).transform;
	}
}
