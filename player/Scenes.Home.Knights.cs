// HomeScene, knights: the league panel (RTLeague) and the knight panels it and the home screen open:
// hiring (RTHirePanel), the knight list (RTKnightManagePanel), the battle team (SDHeroSelect), the
// knight picker (SDHeroesSelect), a knight's detail (SDHeroDetail) and gear (SDEquipSelect),
// training (RTTrainPanel), the field and its altar (RTFieldPanel, RTStarUpPanel), with the list
// tiles they fill.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the knight panels under the canvas and ties them together. The knight picker is made
	/// first because the team, hiring, training and star-up all store its transform. The picker's
	/// own links back to those panels are set only at the end, once they exist. One skill-detail
	/// popup is shared by every skill panel built here.
	/// </summary>
	static partial void HomeKnights(Transform canvas)
	{
		// Created first so that every KnightsSkills call can hand it to its panel.
		SDSkillDetailController skillDetail = Builder.Add<SDSkillDetailController>("SDSkillDetailController", canvas, false);
		// Four parallel arrays of three. Index i holds the image, name, MP text and description of
		// a knight's i-th skill, matching the three skills KnightsSkills tracks.
		skillDetail.skillImgs = Builder.Array<Image>(3, "skillImg", skillDetail.transform);
		skillDetail.skillNameTexts = Builder.Array<Text>(3, "skillName", skillDetail.transform);
		skillDetail.skillMpConsumeTexts = Builder.Array<Text>(3, "skillMp", skillDetail.transform);
		skillDetail.skillTexts = Builder.Array<Text>(3, "skillText", skillDetail.transform);
		Button("closeBtn", skillDetail.transform, skillDetail.closeBtnTapped);

		// The knight picker, shared by the team, training, star-up and the bag's potions.
		SDHeroesSelect heroesSelect = Builder.Add<SDHeroesSelect>("SDHeroesSelect", canvas, false);
		// The picker's scrollRect is the one its page controller built, so both refer to the same
		// scroll view.
		heroesSelect.pageController = KnightsPage(heroesSelect.transform);
		heroesSelect.scrollRect = heroesSelect.pageController.scrollRect;
		Button("closeBtn", heroesSelect.transform, heroesSelect.closeBtnTapped);
		Button("gotoHireBtn", heroesSelect.transform, heroesSelect.gotoHireBtnTapped);

		// The battle team: six seats on the home screen, and the detail of a seated knight.
		SDHeroSelect team = Builder.Add<SDHeroSelect>("SDHeroSelect", canvas);
		team.heroesSelectPanel = heroesSelect.transform;
		team.heroItems = new RTSingleHeroTeamItem[6];
		// Six seats; seat i is heroItems[i], with its own model, tap handler and unlock button.
		for (int i = 0; i < 6; i++)
		{
			RTSingleHeroTeamItem seat = Builder.Add<RTSingleHeroTeamItem>("seat" + i, team.transform);
			seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.heroBtnTapped);
			seat.heroModel = Builder.Add<CharacterModelController>("heroModel", seat.transform);
			seat.unlockBtn = Button("unlockBtn", seat.transform, seat.unlockBtnTapped).transform;
			team.heroItems[i] = seat;
		}
		// This detail sits under the canvas for the team. Its change and remove buttons call the
		// team's handlers, and the picker's heroDetail is this same detail.
		SDHeroDetail teamDetail = KnightsDetail(canvas, skillDetail);
		Button("changeHeroBtn", teamDetail.transform, team.changeHeroBtnTapped);
		Button("removeHeroBtn", teamDetail.transform, team.removeHeroBtnTapped);
		heroesSelect.heroDetail = teamDetail.transform;

		// Gear for one slot of a knight.
		SDEquipSelect equipSelect = Builder.Add<SDEquipSelect>("SDEquipSelect", canvas, false);
		// The gear list uses the same page shape as the picker, so its tile count is the larger of
		// the gear and knight page sizes.
		equipSelect.pageController = KnightsPage(equipSelect.transform);
		equipSelect.removeBtn = Button("removeBtn", equipSelect.transform, equipSelect.removeEquipBtnTapped).transform;
		Button("nextPageBtn", equipSelect.transform, equipSelect.nextPageBtnTapped);
		Button("prevPageBtn", equipSelect.transform, equipSelect.prevPageBtnTapped);
		Button("closeBtn", equipSelect.transform, equipSelect.closeBtnTapped);

		// The knight list, with its own detail (a dismissal refreshes the list it sits in).
		RTKnightManagePanel manage = Builder.Add<RTKnightManagePanel>("RTKnightManagePanel", canvas, false);
		manage.pageController = KnightsPage(manage.transform);
		manage.scrollRect = manage.pageController.scrollRect;
		// The list gets a second SDHeroDetail nested under it instead of sharing the team's. Only
		// the team's copy has the change and remove buttons.
		manage.heroDetail = KnightsDetail(manage.transform, skillDetail).transform;
		Button("sortByLevelBtn", manage.transform, manage.sortKnightByLevel);
		Button("sortByFightForceBtn", manage.transform, manage.sortKnightByFightForce);
		Button("gotoHireBtn", manage.transform, manage.gotoHireBtnTapped);
		Button("gotoDecorationBtn", manage.transform, manage.gotoDecorationPanelBtnTapped);
		Button("closeBtn", manage.transform, manage.closeBtnTapped);

		// The league: its buttons open the knight panels (and the guild's).
		RTLeague league = Builder.Add<RTLeague>("RTLeague", canvas, false);
		// The hire and train red dots are components on the button objects. These same dots are
		// handed to the hire and train panels below.
		RTRedDotHire hireRedDot = Button("hireBtn", league.transform, league.hireBtnTapped).gameObject.AddComponent<RTRedDotHire>();
		Button("knightBtn", league.transform, league.knightBtnTapped);
		RTRedDotTrain trainRedDot = Button("trainBtn", league.transform, league.trainBtnTapped).gameObject.AddComponent<RTRedDotTrain>();
		Button("upgradeBtn", league.transform, league.upgradeBtnTapped);
		// The congress dot likewise lives on its button and is kept by the league.
		league.redDotCongress = Button("congressBtn", league.transform, league.congressBtnTapped).gameObject.AddComponent<RTBasicRedDotController>();
		Button("bagBtn", league.transform, league.bagBtnTapped);
		league.redDotAchieve = Builder.Add<RTBasicRedDotController>("achieveRedDot", league.transform);
		league.closeBtn = Button("closeBtn", league.transform, league.closeBtnTapped).transform;
		league.knightManagePanel = manage.transform;

		// Hiring: six employer slots, an employer's detail, the rare-knight draw and the hire rules.
		RTHirePanel hire = Builder.Add<RTHirePanel>("RTHirePanel", canvas, false);
		league.hirePanel = hire.transform;
		hire.redDotController = hireRedDot;
		hire.leaguePanel = league;
		hire.knightManagePanel = manage;
		hire.heroesSelectPanel = heroesSelect.transform;
		// One slot per SDConstants.maxHireNumPerTime.
		hire.hireItems = new RTSingleHireItem[SDConstants.maxHireNumPerTime];
		for (int i = 0; i < hire.hireItems.Length; i++)
		{
			RTSingleHireItem item = Builder.Add<RTSingleHireItem>("hireItem" + i, hire.transform);
			// Each slot carries an SDHero child named "hero"; no field here stores it.
			Builder.Add<SDHero>("hero", item.transform);
			item.employerImg = Builder.Add<CharacterModelController>("employerImg", item.transform);
			item.employerBtn = Builder.Add<Button>("employerBtn", item.transform);
			// The SDSingleItem sits on the employer button's object. So both the listener below
			// and the tutorial's hireItems[0].singleEmployer.BtnTapped() reach this one component.
			item.singleEmployer = item.employerBtn.gameObject.AddComponent<SDSingleItem>();
			// A disabled button (a slot already hired) takes no tap, as in Unity.
			item.employerBtn.onClick.AddListener(() => { if (item.employerBtn.enabled) item.singleEmployer.BtnTapped(); });
			hire.hireItems[i] = item;
		}
		// Only this info panel gets a hireButton, added after the helper has built it.
		hire.heroInfo = KnightsHeroInfo("RTHeroInfo", hire.transform, skillDetail);
		hire.heroInfo.hireButton = Button("hireButton", hire.heroInfo.transform, hire.heroInfo.hireBtnTapped);
		hire.employerDetailPanel = hire.heroInfo.transform;
		// The rare draw's info sits directly under the canvas, not under the hire panel, and it
		// has no hire button.
		RTHeroInfo rareInfo = KnightsHeroInfo("rareHeroInfoPanel", canvas, skillDetail);
		hire.rareHeroInfoPanel = rareInfo.transform;
		hire.getKnightAnim = Builder.Object("getKnightAnim", hire.transform, false).transform;
		hire.getKnightPanel = Builder.Object("getKnightPanel", hire.transform, false).transform;
		// Only the 3-star draw gets the grayscale effect and the daily price text; the 3-4-5 and
		// 5-star buttons have neither.
		Button rare3 = Button("rare3StarBtn", hire.getKnightPanel, hire.getRare3StarKnightBtnTapped);
		hire.grayScale = rare3.gameObject.AddComponent<_2dxFX_GrayScale>();
		hire.dailyHirePrice = Builder.Add<Text>("dailyHirePrice", rare3.transform);
		Button("rare345StarBtn", hire.getKnightPanel, hire.getRare345StarKnightBtnTapped);
		Button("rare5StarBtn", hire.getKnightPanel, hire.getRare5StarKnightBtnTapped);
		Button("closeBtn", hire.getKnightPanel, hire.closeRareKnightHirePanel);
		RTKnightHireInfo hireInfo = Builder.Add<RTKnightHireInfo>("RTKnightHireInfo", hire.transform, false);
		Button("closeBtn", hireInfo.transform, hireInfo.closeBtnTapped);
		hire.knightInfoPanel = hireInfo.transform;
		// Three refresh routes: free, by ad through its own controller's
		// watchAdsForKnightsRefresh, and by gems. The transforms of the free and ad buttons are
		// kept; the gem button's is not.
		hire.freeRefreshBtn = Button("freeRefreshBtn", hire.transform, hire.freeRefreshKnightsBtnTapped).transform;
		hire.adsRefreshBtn = GuildAdButton("adsRefreshBtn", hire.transform, a => a.watchAdsForKnightsRefresh).transform;
		Button("gemRefreshBtn", hire.transform, hire.refreshByGemBtnTapped);
		Button("rareKnightBtn", hire.transform, hire.showRareKnightHirePanel);
		Button("knightInfoBtn", hire.transform, hire.knightInfoBtnTapped);
		Button("closeBtn", hire.transform, hire.closeBtnTapped);

		// Training: the knight to train and up to six knights it consumes.
		RTTrainPanel train = Builder.Add<RTTrainPanel>("RTTrainPanel", canvas, false);
		league.trainPanel = train.transform;
		train.redDotController = trainRedDot;
		RTTrainPageController trainPage = Builder.Add<RTTrainPageController>("RTTrainPageController", train.transform);
		train.pageController = trainPage;
		trainPage.trainPanel = train;
		trainPage.heroesSelectPanel = heroesSelect.transform;
		trainPage.scrollRect = Builder.Scroll(trainPage.transform);
		// Six consumable seats. Every add button calls the page's single addTrainKnightBtnTapped
		// with no index, while each remove button calls its own item's handler.
		trainPage.items = new RTSingleTrainItem[6];
		for (int i = 0; i < 6; i++)
		{
			RTSingleTrainItem item = Builder.Add<RTSingleTrainItem>("trainItem" + i, trainPage.scrollRect.content);
			item.trainPanel = train;
			item.itemImg = Builder.Add<CharacterModelController>("itemImg", item.transform);
			item.addBtn = Button("addBtn", item.transform, trainPage.addTrainKnightBtnTapped).transform;
			item.removeBtn = Button("removeBtn", item.transform, item.removeBtnTapped).transform;
			trainPage.items[i] = item;
		}
		train.itemImg = Builder.Add<CharacterModelController>("itemImg", train.transform);
		// The empty and the filled panel both run the same chooser.
		train.emptyKnightPanel = Button("emptyKnightPanel", train.transform, train.chooseKnightToTrainBtnTapped).transform;
		train.trainKnightPanel = Button("trainKnightPanel", train.transform, train.chooseKnightToTrainBtnTapped).transform;
		Button("addLowRarityBtn", train.transform, trainPage.addLowRarityKnights);
		Button("maxLvInfoBtn", train.transform, train.createMaxLvInfoPopout);
		Button("startTrainBtn", train.transform, train.startTrainBtnTapped);
		Button("closeBtn", train.transform, train.closeBtnTapped);

		// The field and its altar, where knights are starred up with badges.
		RTStarUpPanel starUp = Builder.Add<RTStarUpPanel>("RTStarUpPanel", canvas, false);
		starUp.heroesSelectPanel = heroesSelect.transform;
		starUp.itemImg = Builder.Add<CharacterModelController>("itemImg", starUp.transform);
		starUp.emptyKnightPanel = Button("emptyKnightPanel", starUp.transform, starUp.chooseKnightToTrainBtnTapped).transform;
		starUp.trainKnightPanel = Button("trainKnightPanel", starUp.transform, starUp.chooseKnightToTrainBtnTapped).transform;
		starUp.knightStarUpPanel = Builder.Object("knightStarUpPanel", starUp.transform).transform;
		starUp.skillPanelController = KnightsSkills(starUp.knightStarUpPanel, skillDetail);
		Button("badgeHintBtn", starUp.knightStarUpPanel, starUp.createBadgeMaterialDropHint);
		Button("startTrainBtn", starUp.transform, starUp.startTrainBtnTapped);
		Button("closeBtn", starUp.transform, starUp.closeBtnTapped);

		RTFieldPanel field = Builder.Add<RTFieldPanel>("RTFieldPanel", canvas, false);
		field.rTStarUpPanel = starUp;
		field.scrollRect = Builder.Scroll(field.transform);
		Button("altarBtn", field.transform, field.altarBtnTapped);
		Button("goldMineBtn", field.transform, field.GoldMineBtnTapped);
		Button("mountainBtn", field.transform, field.MountainBtnTapped);
		Button("treasureHouseBtn", field.transform, field.TreasureHouseBtnTapped);
		Button("portBtn", field.transform, field.PortBtnTapped);
		Button("smallHouseBtn", field.transform, field.smallHouseBtnTapped);
		Button("closeBtn", field.transform, field.closeBtnTapped);

		// These are set last because hiring, the team, training and star-up are all created after
		// the picker.
		heroesSelect.hirePanel = hire;
		heroesSelect.heroSelectPanel = team;
		heroesSelect.trainPanel = train;
		heroesSelect.starUpPanel = starUp;
	}

	// A list of tiles (knights or gear), in rows of three: a page's worth of the longest list.
	static SDPageController KnightsPage(Transform parent)
	{
		SDPageController page = Builder.Add<SDPageController>("SDPageController", parent);
		page.scrollRect = Builder.Scroll(page.transform);
		// The tile count covers the longer of the two lists. For example, with 12 gear and 15
		// knights per page, it makes 15 tiles in five rows.
		page.items = new SDSingleItem[Mathf.Max(SDConstants.equipNumPerPage, SDConstants.roundTableHeroesNumPerPage)];
		Transform row = null;
		for (int i = 0; i < page.items.Length; i++)
		{
			// A new row starts at i = 0, 3, 6 and so on. Integer division names it, so item4 lands
			// under row1.
			if (i % 3 == 0) row = Builder.Object("row" + i / 3, page.scrollRect.content).transform;
			SDSingleItem item = Builder.Add<SDSingleItem>("item" + i, row, false);
			// The tile's texts sit under its knight panel, so an empty tile (the panel hidden) shows none.
			item.knightPanel = Builder.Object("knightPanel", item.transform).transform;
			item.nameText = Builder.Add<Text>("nameText", item.knightPanel);
			item.levelText = Builder.Add<Text>("levelText", item.knightPanel);
			item.numText = Builder.Add<Text>("numText", item.knightPanel);
			item.fightForceText = Builder.Add<Text>("fightForceText", item.knightPanel);
			// Hidden until a list with free slots shows it; the pickers' fills never switch it.
			item.emptyPanel = Builder.Object("emptyPanel", item.transform, false).transform;
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.BtnTapped);
			page.items[i] = item;
		}
		return page;
	}

	// The skill icons of a knight; a tap shows the skills' details.
	static SDSkillPanelController KnightsSkills(Transform parent, SDSkillDetailController detail)
	{
		SDSkillPanelController skills = Builder.Add<SDSkillPanelController>("skillPanel", parent);
		skills.skillImgs = Builder.Array<Image>(3, "skill", skills.transform);
		// The name and id arrays start as three nulls and three zeros.
		skills.skillNames = new string[3];
		skills.skillIds = new int[3];
		skills.skillDetailController = detail;
		// The whole panel is one button: a tap anywhere on it calls showSkillsDetailPanel.
		skills.gameObject.AddComponent<Button>().onClick.AddListener(skills.showSkillsDetailPanel);
		return skills;
	}

	// An owned knight's detail: stats, skills, the five gear slots, dismissal.
	static SDHeroDetail KnightsDetail(Transform parent, SDSkillDetailController skillDetail)
	{
		SDHeroDetail detail = Builder.Add<SDHeroDetail>("SDHeroDetail", parent, false);
		detail.heroModel = Builder.Add<CharacterModelController>("heroModel", detail.transform);
		detail.skillPanelController = KnightsSkills(detail.transform, skillDetail);
		Button[] slots = new Button[5];
		// The slot order is fixed: 0 armor, 1 master hand, 2 slave hand, 3 stone 1, 4 stone 2.
		// Each button passes its index to equipBtnTapped.
		string[] names = { "armorBtn", "masterHandBtn", "slaveHandBtn", "stone1Btn", "stone2Btn" };
		for (int i = 0; i < slots.Length; i++)
		{
			// The copy gives each lambda its own slot. Without it, every slot would pass 5.
			int slot = i;
			slots[i] = Button(names[i], detail.transform, () => detail.equipBtnTapped(slot));
		}
		// The images and texts go on the slot buttons in the same index order as names.
		detail.armorImg = slots[0].gameObject.AddComponent<Image>();
		detail.masterHandImg = slots[1].gameObject.AddComponent<Image>();
		detail.slaveHandImg = slots[2].gameObject.AddComponent<Image>();
		detail.stone1Img = slots[3].gameObject.AddComponent<Image>();
		detail.stone2Img = slots[4].gameObject.AddComponent<Image>();
		detail.armorText = Builder.Add<Text>("armorText", slots[0].transform);
		detail.masterHandText = Builder.Add<Text>("masterHandText", slots[1].transform);
		detail.slaveHandText = Builder.Add<Text>("slaveHandText", slots[2].transform);
		detail.stone1Text = Builder.Add<Text>("stone1Text", slots[3].transform);
		detail.stone2Text = Builder.Add<Text>("stone2Text", slots[4].transform);
		// The second stone slot's transform is also kept on its own.
		detail.stone2Slot = slots[4].transform;
		Button("fireBtn", detail.transform, detail.fireBtnTapped);
		Button("closeBtn", detail.transform, detail.closeBtnTapped);
		return detail;
	}

	// A knight on offer (hire or rare draw): its stats, skills and price.
	static RTHeroInfo KnightsHeroInfo(string name, Transform parent, SDSkillDetailController skillDetail)
	{
		RTHeroInfo info = Builder.Add<RTHeroInfo>(name, parent, false);
		// An SDHero child, as in the hire slots; no field here stores it.
		Builder.Add<SDHero>("hero", info.transform);
		info.heroHeadImage = Builder.Add<CharacterModelController>("heroHeadImage", info.transform);
		info.skillPanelController = KnightsSkills(info.transform, skillDetail);
		Button("closeBtn", info.transform, info.closeBtnTapped);
		return info;
	}
}
