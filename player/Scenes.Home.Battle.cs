// HomeScene, the battle's part: the floor select panel (SDLevelSelect) and its floor tiles.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the floor select panel, inactive, under the home canvas: a scroll view whose content
	/// object is also levelItemParent, a red-dot controller, a close button and a floor tile
	/// prefab.
	/// </summary>
	static partial void HomeBattle(Transform canvas)
	{
		SDLevelSelect select = Builder.Add<SDLevelSelect>("SDLevelSelect", canvas, false);
		select.scrollRect = Builder.Add<ScrollRect>("scrollRect", select.transform);
		select.scrollRect.content = Builder.Object("levelItemParent", select.scrollRect.transform).AddComponent<RectTransform>();
		select.levelItemParent = select.scrollRect.content;
		select.reddotController = Builder.Add<RTBasicRedDotController>("reddotController", select.transform);
		Button("closeBtn", select.transform, select.closeBtnTapped);
		select.levelItemPrefab = Builder.Prefab(() => {
			RTSingleLevelItem item = Builder.Add<RTSingleLevelItem>("Level");
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.levelBtnTapped);
			// Three blank sprites are set here because Fill replaces a Sprite[] field with 40
			// blanks only when it is null or empty.
			item.bgSprites = new Sprite[] { Builder.Sprite("level_open"), Builder.Sprite("level_locked"), Builder.Sprite("level_current") };
			return item.gameObject;
		});
	}
}
