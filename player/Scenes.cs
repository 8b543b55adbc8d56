// The scenes the game loads by name, built as Unity would load them from the scene files: each
// scene's objects, their components, and the references between them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Binds each scene name the game loads by to the method that builds it, then registers the
	/// prefabs. The names must match exactly, including the lowercase "new".
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Open", BuildOpen);
		Engine.RegisterScene("new", BuildNew);
		Engine.RegisterScene("HomeScene", BuildHome);
		Engine.RegisterScene("GameScene", BuildGame);
		Prefabs.Register();
	}

	// A button that calls the handler when pressed, as a listener set in the scene.
	static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction handler)
	{
		// The handler is added in code on each call, so every click runs it. The Button comes back
		// so callers can add an Image or keep its transform.
		Button button = Builder.Add<Button>(name, parent);
		button.onClick.AddListener(handler);
		return button;
	}

	// The settings panel (HomeScene and GameScene): music and sound, help, player info with the
	// kingdom name, back home (shown in battle only).
	static RTSettingPanel SettingPanel(Transform canvas)
	{
		// HomeProgress calls this last, with the home canvas. The panel is returned for callers
		// that keep a reference.
		RTSettingPanel setting = Builder.Add<RTSettingPanel>("RTSettingPanel", canvas, false);
		Button music = Button("musicBtn", setting.transform, setting.musicBtnTapped);
		// The Image goes on the button's own object and is stored on the panel, so the panel
		// reaches each toggle's graphic without going through the Button.
		setting.musicImage = music.gameObject.AddComponent<Image>();
		Button sound = Button("soundBtn", setting.transform, setting.soundEffectBtnTapped);
		setting.soundImage = sound.gameObject.AddComponent<Image>();
		// Only the transform is kept, which is enough to show or hide the button for the current
		// scene.
		setting.backHomeBtn = Button("backHomeBtn", setting.transform, setting.backHomeBtnTapped).transform;
		Button("introBtn", setting.transform, setting.introBtnTapped);
		Button("playerInfoBtn", setting.transform, setting.showPlayerInfoPanel);
		Button("closeBtn", setting.transform, setting.closeBtnTapped);
		setting.kingdomNamePart1 = Builder.Add<Text>("kingdomNamePart1", setting.transform);
		setting.kingdomNamePart2 = Builder.Add<Text>("kingdomNamePart2", setting.transform);
		// The four info texts and their hide button are children of this panel, so hiding it hides
		// all of them.
		setting.playerInfoPanel = Builder.Object("playerInfoPanel", setting.transform, false).transform;
		setting.playerInfoText = Builder.Add<Text>("playerInfoText", setting.playerInfoPanel);
		setting.playerInfoText2 = Builder.Add<Text>("playerInfoText2", setting.playerInfoPanel);
		setting.kingdomNameInfo1 = Builder.Add<Text>("kingdomNameInfo1", setting.playerInfoPanel);
		setting.kingdomNameInfo2 = Builder.Add<Text>("kingdomNameInfo2", setting.playerInfoPanel);
		Button("hidePlayerInfoBtn", setting.playerInfoPanel, setting.hidePlayerInfoPanel);
		// The help is shown while the settings panel hides, so it sits beside it.
		setting.introPanel = Builder.Object("introPanel", canvas, false).transform;
		Button("introCloseBtn", setting.introPanel, setting.introCloseBtnTapped);
		return setting;
	}

	// The objects every scene of the game holds: the persistent managers (a second copy destroys itself).
	static GameObject[] Managers()
	{
		// The effect manager is built before the array so its Transform fields can be filled
		// first.
		SLEffectManager effects = Builder.Add<SLEffectManager>("SLEffectManager", null, false);
		// GetFields() without flags returns only public fields, and the check needs the exact
		// type, so private or RectTransform fields stay unset. For example, a public Transform
		// field named X gets a new asset object named "X".
		foreach (System.Reflection.FieldInfo f in typeof(SLEffectManager).GetFields())
		{
			if (f.FieldType == typeof(Transform)) f.SetValue(effects, Engine.BuildAsset(() => new GameObject(f.Name)).transform);
		}
		// BuildOpen and BuildNew pass this array first to Builder.Activate. HomeScene passes an
		// empty array instead.
		return new GameObject[] {
			Builder.Add<SDGameManager>("SDGameManager", null, false).gameObject,
			Builder.Add<SDDataManager>("SDDataManager", null, false).gameObject,
			Builder.Add<RTAndroidBackController>("RTAndroidBackController", null, false).gameObject,
			effects.gameObject,
			Builder.Add<UIEffectManager>("UIEffectManager", null, false).gameObject,
			Builder.Add<RONativeBridge>("RONativeBridge", null, false).gameObject,
			Models.Manager(),
		};
	}

	static void BuildOpen()
	{
		GameObject[] managers = Managers();
		RTSetupLanguage language = Builder.Add<RTSetupLanguage>("RTSetupLanguage", null, false);
		GameObject canvas = Builder.Object("Canvas", null, false);
		RTStartScene start = Builder.Add<RTStartScene>("RTStartScene", canvas.transform);
		// The Google Play object lives under the same canvas and holds the start scene it reports
		// to.
		RTGooglePlayManager googlePlay = Builder.Add<RTGooglePlayManager>("RTGooglePlayManager", canvas.transform);
		googlePlay.startScene = start;

		Transform panel = Builder.Object("kingdomNamePanel", start.transform).transform;
		start.kingdomNamePanel = panel;
		start.inputField = Builder.Add<InputField>("inputField", panel);
		start.kingdomName = Builder.Add<Text>("kingdomName", start.inputField.transform);
		// InputField draws the typed characters into textComponent, so kingdomName both shows the
		// input and holds its value.
		start.inputField.textComponent = start.kingdomName;
		start.kingdomNameHint = Builder.Add<Text>("kingdomNameHint", panel);
		// The hint text comes from the localized string table through SDGameManager.T with the
		// given key.
		start.kingdomNameHint.text = SDGameManager.T("KINGDOM_NAME_EMPTY");
		Button("randomNameBtn", panel, start.getRandomNameBtnTapped);
		Button("confirmNameBtn", panel, start.confirmNameBtnTapped);
		start.buttonStart = Button("buttonStart", start.transform, start.startBtnTapped).transform;
		start.buttonStartText = Builder.Add<Text>("buttonStartText", start.buttonStart).transform;
		start.buttonStartText.GetComponent<Text>().text = SDGameManager.T("START_GAME");
		// The loading indicator is a child of the start button, so it moves with that button.
		start.buttonStartLoading = Builder.Object("buttonStartLoading", start.buttonStart, false).transform;
		// The order is fixed: index 0 is logo_cn and index 1 is logo_en.
		start.logoSps = new Sprite[] { Builder.Sprite("logo_cn"), Builder.Sprite("logo_en") };

		// The language setup object is activated between the managers and the canvas.
		Builder.Activate(managers, language.gameObject, canvas);
	}

	static void BuildNew()
	{
		GameObject[] managers = Managers();
		GameObject canvas = Builder.Object("Canvas", null, false);
		SLSpeechScene speech = Builder.Add<SLSpeechScene>("SLSpeechScene", canvas.transform);
		RTNewScene scene = Builder.Add<RTNewScene>("RTNewScene", canvas.transform);
		// The speech scene is reached through the new scene's reference, and the CanvasGroup lands
		// on the same object as SLSpeechScene.
		scene.speechScene = speech;
		scene.speechScene.gameObject.AddComponent<CanvasGroup>();
		Builder.Activate(managers, canvas);
	}
}
