/*
 * Cross-promotion dialog that pauses the game while shown, opens a store page on confirm and hides
 * on close.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LJCrossPromoPanel : FullScreenDialogBase {
    public Button confirmButton;
    public Button closeButton;

    public static LJCrossPromoPanel instance {
        get;
        private set;
    }

    /// <summary>
    /// Awake runs before the base Start, so the static instance and button listeners exist before
    /// the panel is first shown.
    /// </summary>
    void Awake() {
        instance = this;
        confirmButton.onClick.AddListener(OnConfirm);
        closeButton.onClick.AddListener(OnClose);

        showWithPause = true;
    }

    /// <summary>
    /// Opens the store page without hiding the panel.
    /// </summary>
    void OnConfirm() {
        Application.OpenURL("market://details?id=com.elrivik.summation");
    }

    void OnClose() {
        Hide();
    }
}
