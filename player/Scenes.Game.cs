// GameScene: the battle, its units, skills and panels.
using System;
using Colorful;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The hero skill prefabs of SDActionPanelController.allSkillsPrefab, in the order addSkill indexes them.
	static readonly Type[] GameHeroSkills = {
		typeof(RTTaunt), typeof(RTBlock), typeof(RTSlash), typeof(RTFireball), typeof(RTStorm), typeof(RTEnergyBlast),
		typeof(RTHeal), typeof(RTPurify), typeof(RTGroupHeal), typeof(RTAOEArrow), typeof(RTShoot), typeof(RTFireArrow),
		typeof(RTBless), typeof(RTShield), typeof(RTPunish), typeof(RTSneak), typeof(RTHide), typeof(RTPoison),
		typeof(RTDrunk), typeof(RTDuel), typeof(RTBullshit), typeof(RTProtect), typeof(RTCure), typeof(RTSleep),
		typeof(RTHeavenSword), typeof(RTImmortality), typeof(RTRevive),
	};

	// Skills aimed at the knights' own side.
	static readonly string[] GameHeroSideSkills = {
		"RTTaunt", "RTBlock", "RTHeal", "RTPurify", "RTGroupHeal", "RTBless", "RTShield", "RTHide", "RTDrunk",
		"RTProtect", "RTCure", "RTImmortality", "RTRevive",
	};

	// The skills an enemy or boss carries under its action panel: the plain attack first, then the ones
	// chosen when available (MP) and their condition holds.
	static readonly Type[] GameEnemySkills = { typeof(SDAttack), typeof(SDCriticalAttack), typeof(SDPilfer) };
	/// <summary>
	/// Boss units carry the plain attack and then the three boss skills; GameUnit gives each of
	/// these an MP cost of 0, because only SDCriticalAttack (3) and SDPilfer (2) are given a cost
	/// there.
	/// </summary>
	static readonly Type[] GameBossSkills = { typeof(SDAttack), typeof(RTBossAOE), typeof(RTBossHeal), typeof(RTBossShield) };

	/// <summary>
	/// The scene root is built inactive, so no Awake or OnEnable runs while fields are still being
	/// set. Every assignment below must come before the final Builder.Activate call, which fills
	/// the remaining blank engine fields, wires the game's components to each other and only then
	/// activates the root.
	/// </summary>
	static void BuildGame()
	{
		GameObject root = Builder.Object("GameScene", null, false);
		Transform t = root.transform;

		// Unity's Camera.main looks up the camera by the MainCamera tag, so this tag is what makes
		// this camera the main one.
		Builder.Add<Camera>("Main Camera", t).tag = "MainCamera";
		SDGameController game = Builder.Add<SDGameController>("SDGameController", t);
		Builder.Add<SLGameObjectPool>("SLGameObjectPool", t);
		SDBattleManager battle = Builder.Add<SDBattleManager>("SDBattleManager", t);
		SDActionBarManager bar = Builder.Add<SDActionBarManager>("SDActionBarManager", battle.transform);
		Builder.Add<RTAchieveLead>("RTAchieveLead", t);
		Builder.Add<RTPotionFunctions>("RTPotionFunctions", t);
		// The ads object is kept in a local so the success layer, the revive layer and both ad
		// controllers can be linked to it by hand below.
		RTAdsInit ads = Builder.Add<RTAdsInit>("RTAdsInit", t);
		Builder.Add<RTSaveDataPerMin>("RTSaveDataPerMin", t);

		// The field: knights on the left, enemies on the right, each spot two units apart.
		game.heroParent = Builder.Object("heroParent", t).transform;
		game.enemyParent = Builder.Object("enemyParent", t).transform;
		// Six hero spots and five enemy spots, mirrored around x = 0: hero i sits at x = -2 - 2i
		// (0 gives -2, 5 gives -12) and enemy i at x = 2 + 2i (0 gives 2, 4 gives 10).
		game.HeroPositions = new Transform[6];
		game.HeroEmptyEffect = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			game.HeroPositions[i] = Builder.Object("HeroPosition" + i, t).transform;
			game.HeroPositions[i].localPosition = new Vector3(-2 - 2 * i, 0, 0);
			game.HeroEmptyEffect[i] = Builder.Object("HeroEmptyEffect" + i, t).transform;
		}
		game.EnemyPositions = new Transform[5];
		game.EnemyPosBgEffect = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			game.EnemyPositions[i] = Builder.Object("EnemyPosition" + i, t).transform;
			game.EnemyPositions[i].localPosition = new Vector3(2 + 2 * i, 0, 0);
			// The enemy background effect fields take the transform of an object holding a
			// SpriteRenderer, not a bare object.
			game.EnemyPosBgEffect[i] = Builder.Add<SpriteRenderer>("EnemyPosBgEffect" + i, t).transform;
		}
		// The unit prefabs are assets built and filled by Builder.Prefab, so they are outside the
		// scene and have no lifecycle. A null skill list selects GameUnit's hero branch, and
		// enemies and bosses differ only in the skills they are given.
		game.heroPrefab = Builder.Prefab(() => GameUnit("Hero", SDConstants.HERO_TAG, null));
		game.enemyPrefab = Builder.Prefab(() => GameUnit("Enemy", SDConstants.ENERMY_TAG, GameEnemySkills));
		game.bossPrefab = Builder.Prefab(() => GameUnit("Boss", SDConstants.ENERMY_TAG, GameBossSkills));
		game.backgroundParticles = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			game.backgroundParticles[i] = Builder.Add<ParticleSystem>("backgroundParticle" + i, t).transform;
		}
		game._cameraShake = Builder.Add<CameraShake>("CameraShake", t);
		game.fastVignette = Builder.Add<FastVignette>("FastVignette", t);
		game.levelText = Builder.Add<Text>("levelText", t);
		game.levelStarttext = Builder.Add<Text>("levelStarttext", t);
		LevelBarManager levelBar = Builder.Add<LevelBarManager>("LevelBarManager", t);
		levelBar.progressText = Builder.Add<Text>("progressText", levelBar.transform);
		game.introPanel = Builder.Object("introPanel", t, false).transform;
		// The lambda reads game.introPanel when the button is clicked, and the panel is hidden
		// through the UIEffectManager singleton.
		Button("introCloseBtn", game.introPanel, () => PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(game.introPanel));
		game.autoBattleHint = Builder.Object("autoBattleHint", t, false).transform;
		game.badgeHint = Builder.Object("badgeHint", t, false).transform;
		game.nextLevelLayer = Builder.Object("nextLevelLayer", t, false).transform;

		// The battle manager's places and buttons.
		battle.mask = -1;
		battle.actionPanelPos = Builder.Object("actionPanelPos", t).transform;
		// The action panel has two places: a shown place at y -5 and a hide place 45 units lower,
		// at y -50.
		battle.actionPanelPos.localPosition = new Vector3(0, -5, 0);
		battle.actionPanelHidePos = Builder.Object("actionPanelHidePos", t).transform;
		battle.actionPanelHidePos.localPosition = new Vector3(0, -50, 0);
		battle.skilCastCenterPos = Builder.Object("skilCastCenterPos", t).transform;
		// The potion button is built active and then hidden, so it starts out unseen.
		battle.potionButton = Button("potionBtn", t, battle.potionBtnTapped).transform;
		battle.potionButton.gameObject.SetActive(false);
		// The free-coin object starts inactive and holds both the ad controller and a Button whose
		// click calls freeCoinBtnTapped. Its links are set here, and Wire only fills fields that
		// are still empty, so it leaves them as they are.
		RTAdsController freeCoinAds = Builder.Add<RTAdsController>("freeCoin", t, false);
		freeCoinAds.battleManager = battle;
		freeCoinAds.adsManger = ads;
		Button freeCoinBtn = freeCoinAds.gameObject.AddComponent<Button>();
		freeCoinBtn.onClick.AddListener(freeCoinAds.freeCoinBtnTapped);
		battle.freeCoin = freeCoinAds.transform;
		battle.coinImg = Builder.Add<CanvasGroup>("coinImg", t).transform;
		battle.goldTarget = Builder.Object("goldTarget", t).transform;
		// The gold target sits at the top left, (-8, 8).
		battle.goldTarget.localPosition = new Vector3(-8, 8, 0);

		SDGameUIController ui = Builder.Add<SDGameUIController>("SDGameUIController", t);
		ui.autoBattleText = Builder.Add<Text>("autoBattleText", ui.transform);
		ui.speedText = Builder.Add<Text>("speedText", ui.transform);
		Button("autoBattleBtn", ui.transform, ui.autoBattleBtnTapped);
		Button("speedBtn", ui.transform, ui.speedBtnTapped);

		// The top bar's settings: the battle pauses while they are open; back home leaves the fight.
		SLPlayerInfoController info = Builder.Add<SLPlayerInfoController>("SLPlayerInfoController", t);
		// Only the settings button sits under the player info object; the settings panel itself
		// goes directly under the scene root.
		info.settingPanel = SettingPanel(t).transform;
		Button("settingBtn", info.transform, info.settingBtnTapped);

		// The turn-order bar: portraits move from the start places to endPos.
		bar.startPosTop = Builder.Object("startPosTop", bar.transform).transform;
		bar.startPosTop.localPosition = new Vector3(-10, 10, 0);
		bar.startPosBottom = Builder.Object("startPosBottom", bar.transform).transform;
		bar.startPosBottom.localPosition = new Vector3(-10, 9, 0);
		bar.endPos = Builder.Object("endPos", bar.transform).transform;
		bar.endPos.localPosition = new Vector3(-7, 10, 0);
		bar.ActionUnitParent = Builder.Object("ActionUnitParent", bar.transform).transform;
		// Each action-bar portrait prefab carries its own Canvas, and a head image that is a
		// CharacterModelController.
		bar.actionUnitPrefab = Builder.Prefab(() => {
			SDActionUnit unit = Builder.Add<SDActionUnit>("ActionUnit");
			unit.gameObject.AddComponent<Canvas>();
			unit.headImage = Builder.Add<CharacterModelController>("headImage", unit.transform);
			return unit.gameObject;
		});

		// Panels.
		RTPotionPanel potion = Builder.Add<RTPotionPanel>("RTPotionPanel", t, false);
		battle.potionPanel = potion.transform;
		Button("closeBtn", potion.transform, potion.closeBtnTapped);
		potion.pageController = GamePage("potionPage", potion.transform);
		potion.scrollRect = Builder.Add<ScrollRect>("scrollRect", potion.transform);
		potion.scrollRect.content = (RectTransform)potion.pageController.transform.parent;
		RTPotionDetail detail = Builder.Add<RTPotionDetail>("RTPotionDetail", potion.transform);
		potion.potionDetail = detail;
		detail.useBtn = Button("useBtn", detail.transform, detail.useBtnTapped).transform;
		// The cancel button sits under the scene root rather than under the inactive potion panel,
		// so it can be shown while that panel is closed. It is the same object as
		// battle.cancelButton.
		detail.cancelBtn = Button("cancelBtn", t, detail.cancelUseBtnTapped).transform;
		detail.cancelBtn.gameObject.SetActive(false);
		battle.cancelButton = detail.cancelBtn;

		SDSkillDetailController skillDetail = Builder.Add<SDSkillDetailController>("SDSkillDetailController", t, false);
		battle.skillDetailPanel = skillDetail.transform;
		// Each of these arrays gets one element. Fill skips any array field that is already set,
		// so these keep their single entry.
		skillDetail.skillImgs = new Image[] { Builder.Add<Image>("skillImg", skillDetail.transform) };
		skillDetail.skillNameTexts = new Text[] { Builder.Add<Text>("skillName", skillDetail.transform) };
		skillDetail.skillMpConsumeTexts = new Text[] { Builder.Add<Text>("skillMpConsume", skillDetail.transform) };
		skillDetail.skillTexts = new Text[] { Builder.Add<Text>("skillText", skillDetail.transform) };
		Button("closeBtn", skillDetail.transform, skillDetail.closeBtnTapped);

		// Both result layers are built by GameResult, so each one holds SDGameSuccess, SDGameFail
		// and an RTAdsController; the ad manager is linked to the success layer's SDGameSuccess.
		game.gameSuccessLayer = GameResult("gameSuccessLayer", t).transform;
		game.gameFailLayer = GameResult("gameFailLayer", t).transform;
		ads.gameSuccess = game.gameSuccessLayer.GetComponent<SDGameSuccess>();

		// The revive layer starts inactive and has its own ad controller, whose watchAdsForRevive
		// is what the revive button calls.
		RTGameRevive revive = Builder.Add<RTGameRevive>("RTGameRevive", t, false);
		game.gameReviveLayer = revive.transform;
		ads.revivePanel = revive;
		ads.battleManager = battle;
		RTAdsController reviveAds = revive.gameObject.AddComponent<RTAdsController>();
		reviveAds.adsManger = ads;
		reviveAds.battleManager = battle;
		revive.reviveBtn = Button("reviveBtn", revive.transform, reviveAds.watchAdsForRevive).transform;
		Button("giveUpBtn", revive.transform, revive.giveUpBtnTapped);

		// The bonus layer has three buttons, one for each bonus handler.
		SDBonus bonus = Builder.Add<SDBonus>("SDBonus", t, false);
		game.gameBonusLayer = bonus.transform;
		Button("bonus1", bonus.transform, bonus.bonus1BtnTapped);
		Button("bonus2", bonus.transform, bonus.bonus2BtnTapped);
		Button("bonus3", bonus.transform, bonus.bonus3BtnTapped);

		// The random event layer is closed through the game controller's hideEventLayer, not
		// through a method of its own.
		SDRandomEvent randomEvent = Builder.Add<SDRandomEvent>("SDRandomEvent", t, false);
		game.gameEventLayer = randomEvent.transform;
		Button("closeBtn", randomEvent.transform, game.hideEventLayer);

		// With an empty first array, root is the only root: it is filled, then wired, then
		// activated.
		Builder.Activate(new GameObject[0], root);
	}

	// A result layer (success or fail): the coins, the floors, the dropped materials, double coins by
	// ad, home and replay.
	static SDGameSuccess GameResult(string name, Transform parent)
	{
		// The success and fail components share one object. The home and replay buttons call
		// SDGameFail, and the double-coin button calls the ad controller added beside them.
		SDGameSuccess result = Builder.Add<SDGameSuccess>(name, parent, false);
		SDGameFail fail = result.gameObject.AddComponent<SDGameFail>();
		RTAdsController ads = result.gameObject.AddComponent<RTAdsController>();
		result.coinText = Builder.Add<Text>("coinText", result.transform);
		result.levelText = Builder.Add<Text>("levelText", result.transform);
		result.doubleCoinBtn = Button("doubleCoinBtn", result.transform, ads.watchAdsForDoublebattleCoin).transform;
		result.dropMaterialsPage = GamePage("dropMaterialsPage", result.transform);
		Button("homeBtn", result.transform, fail.homeBtnTapped);
		Button("replayBtn", result.transform, fail.replayBtnTapped);
		return result;
	}

	// A page of bag items (potions in battle, dropped materials in the results) under its own list object.
	static RTPageController GamePage(string name, Transform parent)
	{
		// Adding a RectTransform replaces the plain Transform, so the list object can act as a
		// scroll view's content. The page sits under it and holds SDConstants.bagMaxNumPerPage
		// items, each with a Button that calls its BtnTapped.
		Transform list = Builder.Object(name + "List", parent).AddComponent<RectTransform>();
		RTPageController page = Builder.Add<RTPageController>(name, list);
		page.items = new RTSingleBagItem[SDConstants.bagMaxNumPerPage];
		for (int i = 0; i < page.items.Length; i++)
		{
			RTSingleBagItem item = Builder.Add<RTSingleBagItem>("BagItem" + i, page.transform);
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.BtnTapped);
			page.items[i] = item;
		}
		return page;
	}

	// A battle unit prefab: the tag and collider on the root, its model, action panel (with the enemy's
	// skills, or the 27 hero skill prefabs it picks from), HP, MP and gold holders.
	static GameObject GameUnit(string name, string tag, Type[] enemySkills)
	{
		SDBattleUnit unit = Builder.Add<SDBattleUnit>(name);
		unit.gameObject.tag = tag;
		unit.gameObject.AddComponent<BoxCollider2D>();
		// The model, HP, MP and gold holders are children, so Fill fills their own blank fields as
		// well.
		unit.unit_character_model = Builder.Add<CharacterModelController>("model", unit.transform);
		unit._hpController = Builder.Add<SDHpController>("hp", unit.transform);
		unit._mpController = Builder.Add<SDMpController>("mp", unit.transform);
		unit._goldController = Builder.Add<SDGoldController>("gold", unit.transform);
		SDActionPanelController panel = Builder.Add<SDActionPanelController>("actionPanel", unit.transform);
		panel.gameObject.AddComponent<CanvasGroup>();
		panel.skillPos = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			panel.skillPos[i] = Builder.Object("skillPos" + i, panel.transform).transform;
		}
		unit._apController = panel;
		// Heroes keep a plain SDAttack child at cost 0 as their default skill. The 27 career
		// skills become prefabs that cost i % 3 + 1 MP: RTTaunt 1, RTBlock 2, RTSlash 3,
		// RTFireball 1 again. type and mp are declared inside the loop so that each lambda
		// captures its own copy; capturing i would give every prefab the last index.
		if (enemySkills == null)
		{
			// The plain attack is the knight's default skill; the career skills are added after it.
			GameSkill(typeof(SDAttack), SDConstants.HERO_TAG, 0).transform.SetParent(panel.transform, false);
			panel.allSkillsPrefab = new Transform[GameHeroSkills.Length];
			for (int i = 0; i < GameHeroSkills.Length; i++)
			{
				Type type = GameHeroSkills[i];
				int mp = i % 3 + 1;
				panel.allSkillsPrefab[i] = Builder.Prefab(() => GameSkill(type, SDConstants.HERO_TAG, mp));
			}
			return unit.gameObject;
		}
		foreach (Type type in enemySkills)
		{
			// The only enemy skills that cost MP are SDCriticalAttack (3) and SDPilfer (2); any
			// other skill costs 0.
			int mp = type == typeof(SDCriticalAttack) ? 3 : type == typeof(SDPilfer) ? 2 : 0;
			GameSkill(type, SDConstants.ENERMY_TAG, mp).transform.SetParent(panel.transform, false);
		}
		// Enemies also carry a drop controller: a hidden drop image and a CanvasGroup holding ten
		// drop Image slots.
		SDEnemyController drop = unit.gameObject.AddComponent<SDEnemyController>();
		drop.dropItemImg = Builder.Add<Image>("dropItemImg", unit.transform, false);
		drop.dropItems = Builder.Add<CanvasGroup>("dropItems", unit.transform).transform;
		for (int i = 0; i < 10; i++)
		{
			Builder.Add<Image>("dropItem" + i, drop.dropItems);
		}
		return unit.gameObject;
	}

	// A skill: its class, the side it is aimed at (seen from the caster), its MP cost, and its button.
	static GameObject GameSkill(Type type, string casterTag, int mp)
	{
		// A leading "RT" is cut from the object's name, so RTFireball becomes Fireball, while
		// SDAttack keeps its name.
		GameObject go = new GameObject(type.Name.StartsWith("RT") ? type.Name.Substring(2) : type.Name);
		SDBasicSkillController skill = (SDBasicSkillController)go.AddComponent(type);
		// A hero's skill aims at the heroes when it is listed in GameHeroSideSkills (RTHeal gives
		// HERO_TAG) and at the enemies otherwise (RTFireball gives ENERMY_TAG). Any skill of an
		// enemy caster aims at HERO_TAG.
		bool ownSide = Array.IndexOf(GameHeroSideSkills, type.Name) >= 0;
		skill.TargetTag = casterTag == SDConstants.HERO_TAG
			? (ownSide ? SDConstants.HERO_TAG : SDConstants.ENERMY_TAG)
			: SDConstants.HERO_TAG;
		// Only RTRevive is set to show dead targets.
		skill.showDieTarget = type == typeof(RTRevive);
		skill.ConsumeMpPerTime = mp;
		go.AddComponent<Button>().onClick.AddListener(skill.BtnTapped);
		return go;
	}
}
