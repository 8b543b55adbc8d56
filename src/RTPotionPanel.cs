/*
 * Opens the in-battle potion list. It points the page controller at props, clears the detail view,
 * sets a hint when the first slot has no item, and scrolls back to the top. Closing fades the
 * panel out and unpauses the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTPotionPanel : MonoBehaviour
{
    public RTPotionDetail potionDetail;
    public RTPageController pageController;
    public ScrollRect scrollRect;
    public Text potionEmptyHintText;

    void Start()
    {
    }

    public void initPotionPanel()
    {
        pageController.type = SDConstants.BagItemsType.Prop;
        pageController.ItemsInit();
        potionDetail.initEmptyPotionPanel();
        // An itemId of 0 in the first slot is taken to mean no potions are listed.
        if(pageController.items[0].itemId == 0)
        {
            potionEmptyHintText.text = SDGameManager.T("NO_POTION_USE");

        }
        else
        {
            potionEmptyHintText.text = string.Empty;

        }
        resetScollViewPosition();
    }


    public void resetScollViewPosition()
    {
        scrollRect.content.localPosition = Vector3.zero;
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        // Closing always unpauses, whether or not a potion was used.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
    }
}
