// HomeScene's progress panels: goals (RTTargetPanel), achievements (RTAchievementPanel), the 7-day
// sign-in (RTSignUpPanel), the rebirth door and its panel (SDReactiveDoor, RTRelicSelect), the relic
// store for elf stones and the elf-stone info (RTElfStorePanel, RTElfItemDetail, RTElfInfoPanel),
// the older relic upgrade (SDRelicUpgrade with SDRelic tiles) and the settings (RTSettingPanel).
// The panels are built inactive; the home root's buttons open them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void HomeProgress(Transform canvas)
	{
		GameObject root = canvas.gameObject;

		// Goals: one row per target the player holds.
		RTTargetPanel target = Builder.Add<RTTargetPanel>("RTTargetPanel", canvas, false);
		target.scrollRect = Builder.Scroll(target.transform);
		target.targetParent = target.scrollRect.content;
		Button("closeBtn", target.transform, target.closeBtnTapped);
		target.singleTargetPrefab = Builder.Prefab(() => {
			RTSingleTarget row = Builder.Add<RTSingleTarget>("RTSingleTarget");
			Button state = Button("targetStateBtn", row.transform, row.TargetStateBtnTapped);
			row.targetStateBtnImg = state.gameObject.AddComponent<Image>();
			row.targetState = Builder.Add<Text>("targetState", state.transform);
			return row.gameObject;
		});

		// Achievements: one row per achievement, its claim button on the row.
		RTAchievementPanel achieve = Builder.Add<RTAchievementPanel>("RTAchievementPanel", canvas, false);
		achieve.scrollRect = Builder.Scroll(achieve.transform);
		achieve.achieveParent = achieve.scrollRect.content;
		Button("closeBtn", achieve.transform, achieve.closeBtnTapped);
		achieve.singleAchievePrefab = Builder.Prefab(() => {
			RTSingleAchieve row = Builder.Add<RTSingleAchieve>("RTSingleAchieve");
			row.achieveReceiveBtn = Button("achieveReceiveBtn", row.transform, row.achieveBtnTapped);
			row.achieveReceiveBtn.gameObject.AddComponent<CanvasGroup>();
			row.achieveState = Builder.Add<Text>("achieveState", row.achieveReceiveBtn.transform);
			RTBasicRedDotController dot = Builder.Add<RTBasicRedDotController>("redDotAchieve", row.transform);
			dot.redDot = dot.gameObject;
			row.redDotAchieve = dot;
			return row.gameObject;
		});

		// The 7-day sign-in: seven day cells and the one claim button for today's cell. The knight of
		// day 7 is shown on the hire panel's rare-knight info.
		RTSignUpPanel signUp = Builder.Add<RTSignUpPanel>("RTSignUpPanel", canvas, false);
		Button getReward = Button("getRewardBtn", signUp.transform, signUp.getSignUpReward);
		signUp.grayScale = getReward.gameObject.AddComponent<_2dxFX_GrayScale>();
		Button("closeBtn", signUp.transform, signUp.closeBtnTapped);
		signUp.signUpItems = new RTSignUpItem[7];
		for (int i = 0; i < 7; i++) signUp.signUpItems[i] = Builder.Add<RTSignUpItem>("day" + (i + 1), signUp.transform);
		signUp.getKnightAnim = Builder.Object("getKnightAnim", signUp.transform, false).transform;
		RTHirePanel hire = Builder.Find<RTHirePanel>(root);
		if (hire != null) signUp.rareHeroInfoPanel = hire.rareHeroInfoPanel;

		// Rebirth: the door on the home screen opens the rebirth panel once level 100 is passed.
		SDReactiveDoor door = Builder.Add<SDReactiveDoor>("SDReactiveDoor", canvas);
		door.gameObject.AddComponent<Button>().onClick.AddListener(door.doorBtnTapped);
		RTRelicSelect relicSelect = Builder.Add<RTRelicSelect>("RTRelicSelect", canvas, false);
		relicSelect.gameObject.AddComponent<CanvasGroup>();
		relicSelect._reactiveDoor = door;
		Button("confirmReactiveBtn", relicSelect.transform, relicSelect.confirmReactiveBtnTapped);
		Button("closeBtn", relicSelect.transform, relicSelect.closeBtnTapped);
		door.relicSelectPanel = relicSelect.transform;
		// The rebirth effect is played through the object pool.
		if (Builder.Find<SLGameObjectPool>(root) == null) Builder.Add<SLGameObjectPool>("SLGameObjectPool", canvas);
		// The progress is kept by the game's autosave (every 60 s).
		if (Builder.Find<RTSaveDataPerMin>(root) == null) Builder.Add<RTSaveDataPerMin>("RTSaveDataPerMin", canvas);

		// The relic store: one slot per store relic, the detail popup that buys one.
		RTElfStorePanel store = Builder.Add<RTElfStorePanel>("RTElfStorePanel", canvas, false);
		store.content = Builder.Object("content", store.transform).transform;
		Button("closeBtn", store.transform, store.closeBtnTapped);
		store.elfstoneItems = new RTSingleElfStoneItem[SDConstants.elfStoreStoneNum];
		for (int i = 0; i < store.elfstoneItems.Length; i++)
		{
			RTSingleElfStoneItem item = Builder.Add<RTSingleElfStoneItem>("elfStoneItem" + (i + 1), store.content);
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.BtnTapped);
			item.elfStorePanel = store;
			item.buyButton = Button("buyBtn", item.transform, item.buyBtnTapped);
			item.buyPriceText = Builder.Add<Text>("buyPriceText", item.buyButton.transform);
			store.elfstoneItems[i] = item;
		}
		RTElfItemDetail detail = Builder.Add<RTElfItemDetail>("RTElfItemDetail", canvas, false);
		store.elfstoneItemDetail = detail;
		detail.storePanel = store;
		detail.buyBtn = Button("buyBtn", detail.transform, detail.buyBtnTapped);
		detail.buyPriceText = Builder.Add<Text>("buyPriceText", detail.buyBtn.transform);
		Button("closeBtn", detail.transform, detail.closeBtnTapped);
		RTElfInfoPanel elfInfo = Builder.Add<RTElfInfoPanel>("RTElfInfoPanel", canvas, false);
		Button("closeBtn", elfInfo.transform, elfInfo.closeBtnTapped);

		// The older relic upgrade: a tile per relic of the table, the detail with its upgrade button.
		SDRelicUpgrade upgrade = Builder.Add<SDRelicUpgrade>("SDRelicUpgrade", canvas, false);
		Button("closeBtn", upgrade.transform, upgrade.closeBtnTapped);
		upgrade.relics = new SDRelic[SDConstants.elfStoreStoneNum];
		for (int i = 0; i < upgrade.relics.Length; i++)
		{
			SDRelic tile = Builder.Add<SDRelic>("relic" + (i + 1), upgrade.transform);
			tile.index = i + 1;
			tile.gameObject.AddComponent<Button>().onClick.AddListener(tile.btnTapped);
			upgrade.relics[i] = tile;
		}
		upgrade.relicDetail = Builder.Object("relicDetail", upgrade.transform).transform;
		upgrade.relicImg = Builder.Add<Image>("relicImg", upgrade.relicDetail);
		upgrade.relicName = Builder.Add<Text>("relicName", upgrade.relicDetail);
		upgrade.relicLv = Builder.Add<Text>("relicLv", upgrade.relicDetail);
		upgrade.priceText = Builder.Add<Text>("priceText", upgrade.relicDetail);
		Button("upgradeBtn", upgrade.relicDetail, upgrade.upgradeBtnTapped);

		SettingPanel(canvas);
	}
}
