// HomeScene, guild and economy: the buildings (RTDecorationPanel), the bag (RTBagPanel and its page of
// slots, RTBagItemDetail), the forge (RTForgePanel, RTForgeMaterial, RTForgeSuccess, RTForgeTenSuccess),
// the daily store (RTStorePanel, RTStoreItemDetail), the jobs (RTJobsPanel), the mines (RTDispatchPanel),
// the congress (RTCongressPanel and its NPCs) with the dialog layer they talk in. The red dots of the
// home buttons (store, jobs, forge, league) are the home screen's; the panels are pointed at them there.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the guild and economy panels under the canvas and links them to each other. Panels
	/// from the knights area (the picker and the league) and the home UI controller are looked up
	/// with Builder.Find and used only if found, so the order in which the areas are built decides
	/// which links are made here.
	/// </summary>
	static partial void HomeGuild(Transform canvas)
	{
		// Buildings.
		RTDecorationPanel deco = Builder.Add<RTDecorationPanel>("RTDecorationPanel", canvas, false);
		// The red-dot controller is a child object of its own, not a component on one of the
		// building buttons.
		deco.redDotController = Builder.Add<RTBasicRedDotController>("redDotController", deco.transform);
		// Ten upgrade images, the same count as the building handlers listed below.
		deco.upgradeImgs = Builder.Array<Transform>(10, "upgradeImg", deco.transform, false);
		UnityAction[] decoUpgrades = { deco.wallUpgradeBtnTapped, deco.gardenUpgradeBtnTapped, deco.congressHallUpgradeBtnTapped,
			deco.knightResidenceUpgradeBtnTapped, deco.knightRestaurantUpgradeBtnTapped, deco.altarUpgradeBtnTapped, deco.stableUpgradeBtnTapped,
			deco.utilityRoomUpgradeBtnTapped, deco.mageHallUpgradeBtnTapped, deco.theaterUpgradeBtnTapped };
		// Each button is named after its handler's method name without "Tapped":
		// wallUpgradeBtnTapped gives "wallUpgradeBtn" and theaterUpgradeBtnTapped gives
		// "theaterUpgradeBtn". Renaming a handler therefore renames its button object.
		foreach (UnityAction upgrade in decoUpgrades) Button(upgrade.Method.Name.Replace("Tapped", ""), deco.transform, upgrade);
		Button("closeBtn", deco.transform, deco.closeBtnTapped);

		// Bag: a page of forty slots in ten rows of four; a locked row offers its unlock.
		RTBagPanel bag = Builder.Add<RTBagPanel>("RTBagPanel", canvas, false);
		bag.gameObject.AddComponent<Canvas>();
		bag.numText = Builder.Add<Text>("numText", bag.transform);
		bag.scrollRect = Builder.Scroll(bag.transform);
		// The page controller lives inside the scroll content and is given that same scrollRect
		// back.
		RTPageController page = Builder.Add<RTPageController>("RTPageController", bag.scrollRect.content);
		bag.pageController = page;
		page.scrollRect = bag.scrollRect;
		page.items = new RTSingleBagItem[SDConstants.bagMaxNumPerPage];
		// There is one group per four slots. With bagMaxNumPerPage at 40, that makes bagGroup0 to
		// bagGroup9. Slots past the last full four are never created, and their entries in
		// page.items stay null.
		for (int g = 0; g < SDConstants.bagMaxNumPerPage / 4; g++)
		{
			RTSingleBagGroup group = Builder.Add<RTSingleBagGroup>("bagGroup" + g, page.transform);
			// The unlock button belongs to the row, not to a slot. Its transform is kept so the
			// row can use it.
			group.unlockBtn = Button("unlockBtn", group.transform, group.unlockBtnTapped).transform;
			group.bgImages = Builder.Array<Image>(4, "bgImage", group.transform, true);
			// Slot indices run across the whole page: group g holds g*4 to g*4+3. So bagGroup2
			// holds bagItem8 to bagItem11, and page.items[i] matches the item's name.
			for (int i = g * 4; i < g * 4 + 4; i++)
			{
				RTSingleBagItem item = Builder.Add<RTSingleBagItem>("bagItem" + i, group.transform);
				// item is declared inside the loop, so each listener keeps its own slot. Because
				// of the enabled check, an onClick invoked while the Button component is switched
				// off does nothing.
				item.gameObject.AddComponent<Button>().onClick.AddListener(() => { if (item.GetComponent<Button>().enabled) item.BtnTapped(); });
				item.numText = Builder.Add<Text>("numText", Builder.Object("numRow", item.transform).transform);
				// The quick-sell panel is itself the button, so its transform is both the shown
				// panel and the sell target for this slot.
				item.quickSellPanel = Button("quickSellPanel", item.transform, item.quickSellBtnTapped).transform;
				item.quickSellPriceText = Builder.Add<Text>("quickSellPriceText", item.quickSellPanel);
				page.items[i] = item;
			}
		}
		// typeBtns and typeBtnImages are parallel arrays: 0 handheld, 1 armor, 2 stone, 3 prop, 4
		// material. This follows the order of bagTabs and bagTabNames.
		bag.typeBtns = new Button[5];
		bag.typeBtnImages = new Image[5];
		UnityAction[] bagTabs = { bag.handheldTypeBtnTapped, bag.armorTypeBtnTapped, bag.stoneTypeBtnTapped, bag.propTypeBtnTapped, bag.materialTypeBtnTapped };
		string[] bagTabNames = { "handheldTypeBtn", "armorTypeBtn", "stoneTypeBtn", "propTypeBtn", "materialTypeBtn" };
		for (int i = 0; i < 5; i++)
		{
			bag.typeBtns[i] = Button(bagTabNames[i], bag.transform, bagTabs[i]);
			// The Image is added to the button's own object, so typeBtnImages[i] is the graphic of
			// typeBtns[i].
			bag.typeBtnImages[i] = bag.typeBtns[i].gameObject.AddComponent<Image>();
		}
		bag.quickSellSign = Builder.Object("quickSellSign", bag.transform, false).transform;
		Button("quickSellBtn", bag.transform, bag.quickSellBtnTapped);
		Button("gotoForgeBtn", bag.transform, bag.gotoForgeBtnTapped);
		Button("closeBtn", bag.transform, bag.closeBtnTapped);

		// The detail is nested in the bag and linked both ways: it knows the bag, and the page
		// controller knows the detail.
		RTBagItemDetail detail = Builder.Add<RTBagItemDetail>("RTBagItemDetail", bag.transform, false);
		detail.bagPanel = bag;
		page.itemDetailPanel = detail;
		// This is null when no SDHeroesSelect exists under the canvas yet. In that case the
		// detail's heroesSelectPanel and the mines' picker fields below stay unset.
		SDHeroesSelect heroesSelect = Builder.Find<SDHeroesSelect>(canvas.gameObject);
		if (heroesSelect != null) detail.heroesSelectPanel = heroesSelect.transform;
		detail.useBtn = Button("useBtn", detail.transform, detail.useBtnTapped);
		detail.sellAllBtn = Button("sellAllBtn", detail.transform, detail.sellAllBtnTapped);
		Button("sellOneBtn", detail.transform, detail.sellOneBtnTapped);
		Button("closeBtn", detail.transform, detail.closeBtnTapped);

		// Forge: the hub, the recipe layer, and the results of one and of ten.
		RTForgePanel forge = Builder.Add<RTForgePanel>("RTForgePanel", canvas, false);
		forge.gameObject.AddComponent<Canvas>();
		// The bag and the forge point at each other.
		forge.bagPanel = bag;
		bag.forgePanel = forge;
		// Four forge tabs in parallel arrays, as in the bag: handheld, armor, stone, potion.
		forge.typeBtns = new Button[4];
		forge.typeBtnImages = new Image[4];
		UnityAction[] forgeTabs = { forge.forgeHandheldBtnTapped, forge.forgeArmorBtnTapped, forge.forgeStoneBtnTapped, forge.forgePotionBtnTapped };
		string[] forgeTabNames = { "forgeHandheldBtn", "forgeArmorBtn", "forgeStoneBtn", "forgePotionBtn" };
		for (int i = 0; i < 4; i++)
		{
			forge.typeBtns[i] = Button(forgeTabNames[i], forge.transform, forgeTabs[i]);
			forge.typeBtnImages[i] = forge.typeBtns[i].gameObject.AddComponent<Image>();
		}
		// forgeUpgradePanel is the upgrade button's own transform.
		forge.forgeUpgradePanel = Button("upgradeBtn", forge.transform, forge.upgradeBtnTapped).transform;
		Button("closeBtn", forge.transform, forge.closeBtnTapped);

		// The recipe layer sits inside the forge and gets the forge and the bag as transforms, not
		// as their components.
		RTForgeMaterial material = Builder.Add<RTForgeMaterial>("RTForgeMaterial", forge.transform, false);
		forge.forgeMaterialLayer = material.transform;
		material.forgePanel = forge.transform;
		material.bagPanel = bag.transform;
		material.forgeAnimPanel = Builder.Object("forgeAnimPanel", material.transform, false).transform;
		// forgeAnim is a child of forgeAnimPanel, so it is shown and hidden along with that panel.
		material.forgeAnim = Builder.Object("forgeAnim", material.forgeAnimPanel).transform;
		Button("forgeLevelReduceBtn", material.transform, material.forgeLevelReduceBtnTapped);
		Button("forgeLevelAddBtn", material.transform, material.forgeLevelAddBtnTapped);
		Button("produceBtn", material.transform, material.produceBtnTapped);
		Button("produceTenBtn", material.transform, material.produceTenBtnTapped);
		Button("closeBtn", material.transform, material.closeBtnTapped);

		// Both result layers sit inside the forge, but the recipe layer is what holds them, as
		// forgeSuccessLayer and forgeTenSuccessLayer.
		RTForgeSuccess success = Builder.Add<RTForgeSuccess>("RTForgeSuccess", forge.transform, false);
		material.forgeSuccessLayer = success.transform;
		success.forgeMaterial = material;
		success.repeatForgeBtn = Button("repeatForgeBtn", success.transform, success.repeatForgeBtnTapped);
		// GuildAdsBtn builds the upgrade's ticket, gem, gold and ad routes, with the ad route
		// bound to watchAdsForEquipUpgrade of the controller it adds. A success runs
		// upgradeBtnTapped.
		success.upgradeBtn = GuildAdsBtn(success.transform, success.upgradeBtnTapped, a => a.watchAdsForEquipUpgrade);
		Button("closeBtn", success.transform, success.closeBtnTapped);

		RTForgeTenSuccess ten = Builder.Add<RTForgeTenSuccess>("RTForgeTenSuccess", forge.transform, false);
		material.forgeTenSuccessLayer = ten.transform;
		ten.forgeSuccess = success;
		// Ten result tiles, each linked back to the ten-result layer through forgeTenSuccess.
		ten.items = new SDSingleEquipItem[10];
		for (int i = 0; i < 10; i++)
		{
			SDSingleEquipItem item = Builder.Add<SDSingleEquipItem>("forgeTenItem" + i, ten.transform, false);
			item.forgeTenSuccess = ten;
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.BtnTapped);
			ten.items[i] = item;
		}
		// The quick-sell button calls quickSellRarity1Items directly; only its transform is kept.
		ten.quickSellBtn = Button("quickSellBtn", ten.transform, ten.quickSellRarity1Items).transform;
		Button("closeBtn", ten.transform, ten.closeBtnTapped);

		// Store: sixteen goods of the day, their detail, and the free item of the day for an ad.
		RTStorePanel store = Builder.Add<RTStorePanel>("RTStorePanel", canvas, false);
		// The count comes from SDConstants.storeItemsNum. Each good has two buttons: the tile
		// itself opens its detail, and a buyBtn child buys it.
		store.storeItems = new SDSingleEquipItem[SDConstants.storeItemsNum];
		for (int i = 0; i < store.storeItems.Length; i++)
		{
			SDSingleEquipItem item = Builder.Add<SDSingleEquipItem>("storeItem" + i, store.transform);
			item.storePanel = store;
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.StoreItemDetailBtnTapped);
			// The lambda reads item.buyButton only when clicked, after this line has assigned it,
			// so it can refer to the field it initializes. An invoked click on a disabled buy
			// button is ignored.
			item.buyButton = Button("buyBtn", item.transform, () => { if (item.buyButton.enabled) item.buyBtnTapped(); });
			store.storeItems[i] = item;
		}
		// The free random equipment is an ad button. Its transform is also handed to
		// RTAdsInit.equipBtn when the home root is built.
		store.getRandomEquipBtn = GuildAdButton("getRandomEquipBtn", store.transform, a => a.watchAdsForRandomEquip).transform;
		Button("refreshByGemBtn", store.transform, store.refreshByGemBtnTapped);
		Button("closeBtn", store.transform, store.closeBtnTapped);

		RTStoreItemDetail storeDetail = Builder.Add<RTStoreItemDetail>("RTStoreItemDetail", store.transform, false);
		store.storeItemDetail = storeDetail;
		storeDetail.storePanel = store;
		// The item the free equipment of the day is shown as (until a good of the store is opened).
		storeDetail.equipItem = Builder.Add<SDSingleEquipItem>("bonusEquipItem", storeDetail.transform, false);
		// Both purchase buttons run the same buyBtnTapped.
		storeDetail.buyBtn = Button("buyBtn", storeDetail.transform, storeDetail.buyBtnTapped);
		storeDetail.buyGemBtn = Button("buyGemBtn", storeDetail.transform, storeDetail.buyBtnTapped);
		Button("closeBtn", storeDetail.transform, storeDetail.closeBtnTapped);

		// Jobs: six kinds of work that fill with gold over time.
		RTJobsPanel jobs = Builder.Add<RTJobsPanel>("RTJobsPanel", canvas, false);
		jobs.scrollRect = Builder.Scroll(jobs.transform);
		jobs.jobs = new RTSingleJob[6];
		for (int i = 0; i < 6; i++)
		{
			// Names are one-based and types zero-based: job1 gets (JobsType)0 and job6 gets
			// (JobsType)5. The first six values of JobsType therefore follow this loop's order.
			RTSingleJob job = Builder.Add<RTSingleJob>("job" + (i + 1), jobs.scrollRect.content);
			job.jobsType = (SDConstants.JobsType)i;
			// Three coin images per job, each given a CanvasGroup.
			job.coinImgs = Builder.Array<Transform>(3, "coinImg", job.transform, true);
			foreach (Transform coin in job.coinImgs) coin.gameObject.AddComponent<CanvasGroup>();
			job.upgradeImage = Builder.Object("upgradeImage", job.transform, false).transform;
			job.redDotController = Builder.Add<RTRedDotSingleJob>("redDotController", job.transform);
			Button("upgradeBtn", job.transform, job.upgradeBtnTapped);
			Button("collectBtn", job.transform, job.collectBtnTapped);
			jobs.jobs[i] = job;
		}
		Button("closeBtn", jobs.transform, jobs.closeBtnTapped);

		// Mines: three mines and the exchange of their output for materials. Only the knight picker
		// reaches this panel (SDHeroesSelect.dispatchPanel); no button of the scene opens it.
		RTDispatchPanel mines = Builder.Add<RTDispatchPanel>("RTDispatchPanel", canvas, false);
		mines.scrollRect = Builder.Scroll(mines.transform);
		mines.redDotController = Builder.Add<RTBasicRedDotController>("redDotController", mines.transform);
		mines.redDotExchangeController = Builder.Add<RTBasicRedDotController>("redDotExchangeController", mines.transform);
		RTDispatchMission[] missions = new RTDispatchMission[3];
		for (int i = 0; i < 3; i++)
		{
			// Each mission is named with its MineType's enum name, and its type is the same index.
			RTDispatchMission mission = Builder.Add<RTDispatchMission>(((SDConstants.MineType)i).ToString(), mines.scrollRect.content);
			mission.mineType = (SDConstants.MineType)i;
			mission.dispatchPanel = mines;
			// Three hero hashcodes, matching the three imgHero models below.
			mission.heroesHashcode = new int[3];
			// A mission's picker and detail panel are both the knight picker's transform. Without
			// a picker, both stay unset.
			if (heroesSelect != null) mission.heroesSelectPanel = mission.heroDetailPanel = heroesSelect.transform;
			mission.imgHero1 = Builder.Add<CharacterModelController>("imgHero1", mission.transform);
			mission.imgHero2 = Builder.Add<CharacterModelController>("imgHero2", mission.transform);
			mission.imgHero3 = Builder.Add<CharacterModelController>("imgHero3", mission.transform);
			Button("unlockBtn", mission.transform, mission.unlockBtnTapped);
			mission.upgradeBtn = Button("upgradeBtn", mission.transform, mission.upgradeBtnTapped).transform;
			missions[i] = mission;
		}
		// Reading the missions back by enum value puts each one in the right field whatever order
		// MineType declares, as long as the three values are 0 to 2.
		mines.woodMission = missions[(int)SDConstants.MineType.WoodMine];
		mines.stoneMission = missions[(int)SDConstants.MineType.StoneMine];
		mines.copperMission = missions[(int)SDConstants.MineType.CopperMine];
		Button("exchangeBtn", mines.transform, mines.exchangeBtnTapped);
		Button("closeBtn", mines.transform, mines.closeBtnTapped);

		RTDispatchExchange exchange = Builder.Add<RTDispatchExchange>("RTDispatchExchange", mines.transform, false);
		mines.exchangePanel = exchange;
		exchange.exchangeItems = new RTSingleExchangeItem[5];
		for (int i = 0; i < 5; i++)
		{
			RTSingleExchangeItem item = Builder.Add<RTSingleExchangeItem>("exchangeItem" + i, exchange.transform);
			item.dispatchExchange = exchange;
			Button("exchangeBtn", item.transform, item.exchangeBtnTapped);
			exchange.exchangeItems[i] = item;
		}
		// exchangeBtns[i] is the transform of typeBtns[i], not a separate object.
		exchange.exchangeBtns = new Transform[4];
		exchange.typeBtns = new Button[4];
		exchange.typeBtnImages = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			// The copy is needed because the lambda would otherwise capture the shared loop
			// variable, and every tab would call materialTypeSelectBtnTapped(4). With the copy,
			// typeBtn2 passes 2.
			int index = i;
			exchange.typeBtns[i] = Button("typeBtn" + i, exchange.transform, () => exchange.materialTypeSelectBtnTapped(index));
			exchange.typeBtnImages[i] = exchange.typeBtns[i].gameObject.AddComponent<Image>();
			exchange.exchangeBtns[i] = exchange.typeBtns[i].transform;
		}
		Button("ratioBtn", exchange.transform, exchange.ratioBtnTapped);
		Button("closeBtn", exchange.transform, exchange.closeBtnTapped);

		// Congress: three NPCs offering quests, and the dialog layer they speak in.
		RTHomeUIController ui = Builder.Find<RTHomeUIController>(canvas.gameObject);
		if (ui == null)
		{
			ui = Builder.Add<RTHomeUIController>("RTHomeUIController", canvas);
			ui.dialogLayer = Builder.Add<SLDialogManager>("SLDialogManager", canvas, false);
			ui.dialogLayer.gameObject.AddComponent<CanvasGroup>();
			// The confirm button is a child of the dialog layer and runs its DialogButtoTapped.
			ui.dialogLayer.confirmButton = Button("confirmButton", ui.dialogLayer.transform, ui.dialogLayer.DialogButtoTapped);
			Builder.Add<SLDialogsManager>("SLDialogsManager", canvas);
		}
		RTCongressPanel congress = Builder.Add<RTCongressPanel>("RTCongressPanel", canvas, false);
		congress.redDotController = Builder.Add<RTBasicRedDotController>("redDotController", congress.transform);
		congress.targetRedDotController = Builder.Add<RTBasicRedDotController>("targetRedDotController", congress.transform);
		congress.congressNPCs = new RTCongressNPC[3];
		for (int i = 0; i < 3; i++)
		{
			// The NPCs get npcId 0 to 2 and share the congress panel and the UI controller found
			// or built above.
			RTCongressNPC npc = Builder.Add<RTCongressNPC>("RTCongressNPC" + i, congress.transform);
			npc.npcId = i;
			npc.congressPanel = congress;
			npc.uiController = ui;
			npc.npcBtn = npc.gameObject.AddComponent<Button>();
			// The listener reads npcBtn at click time, after the assignment above, and skips the
			// tap while that Button is disabled.
			npc.npcBtn.onClick.AddListener(() => { if (npc.npcBtn.enabled) npc.npcBtnTapped(); });
			congress.congressNPCs[i] = npc;
		}
		Button("targetBtn", congress.transform, congress.targetBtnTapped);
		Button("refreshBtn", congress.transform, congress.refreshBtnTapped);
		Button("closeBtn", congress.transform, congress.closeBtnTapped);

		// The league (built with the knights) opens the buildings, the bag and the congress.
		RTLeague league = Builder.Find<RTLeague>(canvas.gameObject);
		// Without a league under the canvas, none of these three links is made here.
		if (league != null)
		{
			// Only empty fields are filled, so a panel the league already points at is kept.
			if (league.decorationPanel == null) league.decorationPanel = deco.transform;
			if (league.bagPanel == null) league.bagPanel = bag.transform;
			if (league.congressPanel == null) league.congressPanel = congress.transform;
		}
	}

	// A button that plays a video ad through its own RTAdsController.
	static Button GuildAdButton(string name, Transform parent, System.Func<RTAdsController, UnityAction> watch)
	{
		// The button and its RTAdsController share one object, so each ad button has its own
		// controller.
		Button button = Builder.Add<Button>(name, parent);
		RTAdsController ads = button.gameObject.AddComponent<RTAdsController>();
		// watch runs on each click and picks the controller method to call. For a =>
		// a.watchAdsForRandomEquip, it returns that method bound to ads, which is then invoked.
		button.onClick.AddListener(() => watch(ads)());
		return button;
	}

	// A paid action: a ticket, gems or an ad (RTCommonAdsBtn shows one of them), then the action.
	static Transform GuildAdsBtn(Transform parent, UnityAction onSuccess, System.Func<RTAdsController, UnityAction> watch)
	{
		// The paid object is always named "upgradeBtn", whoever calls this.
		RTCommonAdsBtn paid = Builder.Add<RTCommonAdsBtn>("upgradeBtn", parent);
		// A new UnityEvent replaces any previous onSuccessEvent, so onSuccess is its only
		// listener.
		paid.onSuccessEvent = new UnityEvent();
		paid.onSuccessEvent.AddListener(onSuccess);
		// The routes are children of the paid object: the ad button through GuildAdButton, then
		// the ticket, gem and gold buttons. The gold button's transform is not stored.
		paid.adsBtn = GuildAdButton("adsBtn", paid.transform, watch).transform;
		paid.adsTicketBtn = Button("adsTicketBtn", paid.transform, paid.adsTicketBtnTapped).transform;
		paid.gemBtn = Button("gemBtn", paid.transform, paid.gemBtnTapped).transform;
		Button("goldBtn", paid.transform, paid.goldBtnTapped);
		return paid.transform;
	}
}
