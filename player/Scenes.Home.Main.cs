// HomeScene's root: SDHomeScene with its buttons, home info texts and red dots, the top bar
// (SLPlayerInfoController), the reborn info, the ads root, the home skin, and the new-player
// tutorial (RTTutsController, RTHomeUIController, the dialog layer, SLTutsManager, SLPopoutIntro).
// Built last, so it points at the panels the other areas built under the same canvas.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void HomeMain(Transform canvas)
	{
		GameObject root = canvas.gameObject;

		// The ads root first: its Start fetches the ad SDK that SDHomeScene.Start may show an interstitial with.
		RTAdsInit ads = MainOne<RTAdsInit>(root, "RTAdsInit", true);
		RTStorePanel store = Builder.Find<RTStorePanel>(root);
		if (store != null) ads.equipBtn = store.getRandomEquipBtn;

		// The home screen and its buttons.
		SDHomeScene home = Builder.Add<SDHomeScene>("SDHomeScene", canvas);
		home.levelSelectPanel = MainPanel<SDLevelSelect>(root);
		home.relicUpgradePanel = MainPanel<SDRelicUpgrade>(root);
		home.leaguePanel = MainPanel<RTLeague>(root);
		home.dispatchPanel = MainPanel<RTJobsPanel>(root);
		home.forgePanel = MainPanel<RTForgePanel>(root);
		home.storePanel = MainPanel<RTStorePanel>(root);
		home.fieldPanel = MainPanel<RTFieldPanel>(root);
		home.signUpPanel = MainPanel<RTSignUpPanel>(root);
		Transform gameStartBtn = Button("gameStartBtn", home.transform, home.GameStartBtnTapped).transform;
		Transform relicBtn = Button("relicBtn", home.transform, home.RelicBtnTapped).transform;
		home.leagueBtn = Button("leagueBtn", home.transform, home.LeagueBtnTapped);
		Transform storeBtn = Button("storeBtn", home.transform, home.storeBtnTappped).transform;
		Transform fieldBtn = Button("fieldBtn", home.transform, home.fieldBtnTappped).transform;
		home.signUpBtn = Button("signUpBtn", home.transform, home.signUpBtnTappped).transform;
		Transform forgeBtn = Button("forgeBtn", home.transform, home.ForgeBtnTapped).transform;
		home.forgeLockImage = Builder.Object("forgeLockImage", forgeBtn).transform;
		Transform dispatchBtn = Button("dispatchBtn", home.transform, home.dispatchBtnTapped).transform;
		home.dispatchLockImage = Builder.Object("dispatchLockImage", dispatchBtn).transform;
		home.VIP_FLAG = Builder.Object("VIP_FLAG", home.transform, false).transform;

		// The watch-an-ad-for-gems button with its cooldown text.
		RTAdsController watchAds = Builder.Add<RTAdsController>("watchAdsBtn", home.transform);
		watchAds.gameObject.AddComponent<Button>().onClick.AddListener(watchAds.watchAdsFor5Gem);
		home.watchAdsBtn = watchAds.transform;
		home.grayScale = watchAds.gameObject.AddComponent<_2dxFX_GrayScale>();
		home.watchAdsCDTimeText = Builder.Add<Text>("watchAdsCDTimeText", watchAds.transform);

		RTRebornInfo reborn = Builder.Add<RTRebornInfo>("RTRebornInfo", home.transform);
		home.rebornInfo = reborn;
		reborn.rebornInfoPanel = MainPanel<RTElfInfoPanel>(root);
		reborn.rebornStorePanel = MainPanel<RTElfStorePanel>(root);
		Button("rebornInfoBtn", reborn.transform, reborn.rebornInfoBtntapped);
		Transform rebornStoreBtn = Button("rebornStoreBtn", reborn.transform, reborn.rebornStorebtnTapped).transform;

		// The top bar: coins, gems, goals, achievements, settings, the purchase store.
		SLPlayerInfoController info = MainOne<SLPlayerInfoController>(root, "SLPlayerInfoController", true);
		info.targetPanel = MainPanel<RTTargetPanel>(root);
		info.achievePanel = MainPanel<RTAchievementPanel>(root);
		info.settingPanel = MainPanel<RTSettingPanel>(root);
		info.inPurchaseStorePanel = MainPanel<RTPurchasePanel>(root);
		Transform targetBtn = Button("targetBtn", info.transform, info.targetBtnTapped).transform;
		Transform achieveBtn = Button("achieveBtn", info.transform, info.achieveBtnTapped).transform;
		Transform settingBtn = Button("settingBtn", info.transform, info.settingBtnTapped).transform;
		Transform purchaseBtn = Button("inPurchaseStoreBtn", info.transform, info.inPurchaseStoreBtnTapped).transform;

		// The red dots, each on the button it belongs to.
		home.fieldRedDotController = MainRedDot<RTBasicRedDotController>(null, "fieldRedDot", fieldBtn);
		RTRedDotTarget targetDot = MainRedDot<RTRedDotTarget>(root, "RTRedDotTarget", targetBtn);
		info.redDotTarget = targetDot;
		info.redDotAchievement = MainRedDot<RTBasicRedDotController>(null, "achieveRedDot", achieveBtn);
		RTRedDotStore storeDot = MainRedDot<RTRedDotStore>(root, "RTRedDotStore", storeBtn);
		RTRedDotLeague leagueDot = MainRedDot<RTRedDotLeague>(root, "RTRedDotLeague", home.leagueBtn.transform);
		RTRedDotJobs jobsDot = MainRedDot<RTRedDotJobs>(root, "RTRedDotJobs", dispatchBtn);
		RTRedDotNoviceGift giftDot = MainRedDot<RTRedDotNoviceGift>(root, "RTRedDotNoviceGift", purchaseBtn);
		List<RTBasicRedDotController> dots = new List<RTBasicRedDotController> {
			MainRedDot<RTRedDotSignUp>(root, "RTRedDotSignUp", home.signUpBtn), giftDot, targetDot, storeDot,
			MainRedDot<RTReddotForge>(root, "RTReddotForge", forgeBtn) };
		// The league and jobs dots read their panels; they join once those panels are built.
		if (Builder.Find<RTJobsPanel>(root) != null) dots.Add(jobsDot);
		if (Builder.Find<RTCongressPanel>(root) != null) dots.Add(leagueDot);
		home.reddotsController = dots.ToArray();
		// The panels hide or recheck the dot of the home button that opened them.
		RTTargetPanel targetPanel = Builder.Find<RTTargetPanel>(root);
		if (targetPanel != null && targetPanel.redDotController == null) targetPanel.redDotController = targetDot;
		RTAchievementPanel achievePanel = Builder.Find<RTAchievementPanel>(root);
		if (achievePanel != null && achievePanel.redDotController == null) achievePanel.redDotController = info.redDotAchievement;
		RTStorePanel storePanel = Builder.Find<RTStorePanel>(root);
		if (storePanel != null && storePanel.redDotController == null) storePanel.redDotController = storeDot;
		RTJobsPanel jobsPanel = Builder.Find<RTJobsPanel>(root);
		if (jobsPanel != null && jobsPanel.reddotController == null) jobsPanel.reddotController = jobsDot;
		RTFieldPanel fieldPanel = Builder.Find<RTFieldPanel>(root);
		if (fieldPanel != null && fieldPanel.redDotController == null) fieldPanel.redDotController = home.fieldRedDotController;
		RTLeague league = Builder.Find<RTLeague>(root);
		if (league != null && league.redDotController == null) league.redDotController = leagueDot;
		RTPurchasePanel purchasePanel = Builder.Find<RTPurchasePanel>(root);
		if (purchasePanel != null && purchasePanel.redDotController == null) purchasePanel.redDotController = giftDot;

		MainOne<RTHomeSkin>(root, "RTHomeSkin", true);

		// The tutorial: the dialog layer, the guided popout and the steps between them.
		// (The congress's dialog layer, if its area built it first, is the same one.)
		RTHomeUIController ui = MainOne<RTHomeUIController>(root, "RTHomeUIController", true);
		if (ui.dialogLayer == null)
		{
			ui.dialogLayer = MainOne<SLDialogManager>(root, "SLDialogManager", false);
			ui.dialogLayer.gameObject.AddComponent<CanvasGroup>();
			ui.dialogLayer.confirmButton = Button("confirmButton", ui.dialogLayer.transform, ui.dialogLayer.DialogButtoTapped);
		}
		if (Builder.Find<SLPopoutIntro>(root) == null) Builder.Add<SLPopoutIntro>("SLPopoutIntro", canvas, false).gameObject.AddComponent<Button>();
		SLDialogsManager dialogs = MainOne<SLDialogsManager>(root, "SLDialogsManager", true);
		dialogs.dialogs_hire_part1 = MainDialog("dialogs_hire_part1");
		dialogs.dialogs_hire_part2 = MainDialog("dialogs_hire_part2");
		dialogs.dialogs_hire_part3 = MainDialog("dialogs_hire_part3");
		dialogs.dialogs_game_start = MainDialog("dialogs_game_start");
		dialogs.dialogs_deco_part1 = MainDialog("dialogs_deco_part1");
		dialogs.dialogs_deco_part2 = MainDialog("dialogs_deco_part2");
		dialogs.dialogs_deco_part3 = MainDialog("dialogs_deco_part3");
		dialogs.dialogs_target = MainDialog("dialogs_target");
		dialogs.dialogs_pass100_part1 = MainDialog("dialogs_pass100_part1");
		dialogs.dialogs_pass100_part2 = MainDialog("dialogs_pass100_part2");
		dialogs.dialogs_rebornEnterCongress = MainDialog("dialogs_rebornEnterCongress");
		dialogs.dialogs_9reborn_ending = MainDialog("dialogs_9reborn_ending");

		RTTutsController tuts = MainOne<RTTutsController>(root, "RTTutsController", true);
		tuts.targetRedDot = targetDot;
		SDLevelSelect levelSelect = Builder.Find<SDLevelSelect>(root);
		SDHeroSelect team = Builder.Find<SDHeroSelect>(root);
		if (levelSelect != null) tuts.levelContent = levelSelect.levelItemParent;
		tuts.transformsHideAll = new Transform[] { gameStartBtn, home.leagueBtn.transform, relicBtn, storeBtn, fieldBtn, home.signUpBtn,
			forgeBtn, dispatchBtn, home.watchAdsBtn, targetBtn, achieveBtn, settingBtn, purchaseBtn };
		tuts.transformsHideHire = new Transform[] { gameStartBtn, home.leagueBtn.transform };
		tuts.transformsHideDeco = new Transform[] { gameStartBtn, home.leagueBtn.transform };
		tuts.transformsHideTarget = new Transform[] { gameStartBtn, home.leagueBtn.transform, targetBtn };

		SLTutsManager steps = MainOne<SLTutsManager>(root, "SLTutsManager", true);
		RTHirePanel hire = Builder.Find<RTHirePanel>(root);
		RTDecorationPanel deco = Builder.Find<RTDecorationPanel>(root);
		// Hire: open the league, its hire panel, pick the first employer, hire it, close both.
		MainStep(steps.tut_hire_part1, "TUT_HIRE_1", home.leagueBtn.transform);
		MainStep(steps.tut_hire_part1, "TUT_HIRE_2", home.leaguePanel, () => league.hireBtnTapped(), tuts.showDiaHirePart2);
		MainStep(steps.tut_hire_part2, "TUT_HIRE_3", hire != null ? hire.transform : null, () => hire.hireItems[0].singleEmployer.BtnTapped());
		MainStep(steps.tut_hire_part2, "TUT_HIRE_4", hire != null ? hire.transform : null, () => hire.heroInfo.hireBtnTapped(), tuts.showDiaHirePart3);
		MainStep(steps.tut_hire_part3, "TUT_HIRE_5", hire != null ? hire.transform : null, () => hire.closeBtnTapped());
		MainStep(steps.tut_hire_part3, "TUT_HIRE_6", home.leaguePanel, () => league.closeBtnTapped(), tuts.showDiaStartGame);
		// First fight: seat the hired knight and open the floor list, find floor 1, start it.
		MainStep(steps.tut_start_game, "TUT_START_GAME_1", gameStartBtn, () => { SDDataManager.Instance.autoChooseKnightToBattle(); team.initHeroSelect(); }, tuts.findLevel1Btn);
		MainStep(steps.tut_start_game, "TUT_START_GAME_2", home.levelSelectPanel);
		SLTutsManager.SLTut startGame = steps.tut_start_game;
		MainStep(startGame, "TUT_START_GAME_3", null, () => {
			Transform at = startGame.events[2].positionTransform;
			if (at.GetComponent<Button>() == null) at.GetComponentInParent<RTSingleLevelItem>().levelBtnTapped();
		});
		// Decorate: open the league's buildings, build the wall, close both.
		MainStep(steps.tut_deco_part1, "TUT_DECO_1", home.leagueBtn.transform);
		MainStep(steps.tut_deco_part1, "TUT_DECO_2", home.leaguePanel, () => league.upgradeBtnTapped(), tuts.showDiaDecoPart2);
		MainStep(steps.tut_deco_part2, "TUT_DECO_3", deco != null ? deco.transform : null, () => deco.wallUpgradeBtnTapped());
		MainStep(steps.tut_deco_part2, "TUT_DECO_4", deco != null ? deco.transform : null, () => deco.closeBtnTapped());
		MainStep(steps.tut_deco_part2, "TUT_DECO_5", home.leaguePanel, () => league.closeBtnTapped(), tuts.showDiaDecoPart3);
		// Goals: open them, close them.
		MainStep(steps.tut_target, "TUT_TARGET_1", targetBtn);
		MainStep(steps.tut_target, "TUT_TARGET_2", info.targetPanel, () => targetPanel.closeBtnTapped(), tuts.showDiaTarget);
		// Rebirth, and the tutorials the panels start.
		SDReactiveDoor door = Builder.Find<SDReactiveDoor>(root);
		MainStep(steps.tut_reborn, "TUT_REBORN_1", door != null ? door.transform : null, tuts.showDiaRebornPart2);
		MainStep(steps.tut_forge, "TUT_FORGE_1", home.forgePanel);
		MainStep(steps.tut_jobs, "TUT_JOBS_1", home.dispatchPanel);
		MainStep(steps.tut_relic_store, "TUT_RELIC_STORE_1", rebornStoreBtn);
	}

	// The transform of the panel carrying T, or null (left to Fill) if its area has not built it.
	static Transform MainPanel<T>(GameObject root) where T : Component
	{
		T panel = Builder.Find<T>(root);
		return panel != null ? panel.transform : null;
	}

	// The red dot of a home button: the one another area built for it (root given), or a new one on the
	// button, whose object is what it shows and hides.
	static T MainRedDot<T>(GameObject root, string name, Transform button) where T : RTBasicRedDotController
	{
		T dot = root != null ? Builder.Find<T>(root) : null;
		if (dot != null) return dot;
		dot = Builder.Add<T>(name, button);
		dot.redDot = dot.gameObject;
		return dot;
	}

	// The one T under the canvas: the one another area built, or a new one.
	static T MainOne<T>(GameObject root, string name, bool active) where T : Component
	{
		T one = Builder.Find<T>(root);
		return one != null ? one : Builder.Add<T>(name, root.transform, active);
	}

	// A one-line dialog whose content is the term named after the dialog.
	static List<SLSceneDialog_Dialog> MainDialog(string term)
	{
		SLSceneDialog_Dialog line = new SLSceneDialog_Dialog();
		line.title = string.Empty;
		line.content = term;
		return new List<SLSceneDialog_Dialog> { line };
	}

	// A tutorial step pointing at an object (a home button is pressed through the popout; a panel's
	// handler runs as the step's ending event), then the ending events in order.
	static void MainStep(SLTutsManager.SLTut tut, string content, Transform at, params UnityAction[] ending)
	{
		SLTutsManager.SLTutEvent step = new SLTutsManager.SLTutEvent();
		step.content = content;
		step.positionTransform = at;
		foreach (UnityAction action in ending) step.endingTriggerEvent.AddListener(action);
		tut.events.Add(step);
	}
}
