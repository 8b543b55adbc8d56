/*
 * Holds the home screen's dialog layer and fades it in or out with DOTween through its
 * CanvasGroup. Start publishes the component as the static Instance, which stays null until then.
 */
using UnityEngine;
using DG.Tweening;
public class RTHomeUIController : MonoBehaviour {

	public SLDialogManager dialogLayer;

	public static RTHomeUIController Instance;

	void Start(){
		Instance = this;
	}

	public void ShowDialogLayer(){
		if(dialogLayer != null){
			dialogLayer.gameObject.SetActive(true);
			dialogLayer.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
			dialogLayer.gameObject.GetComponent<CanvasGroup>().interactable = true;
			dialogLayer.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
			dialogLayer.gameObject.GetComponent<CanvasGroup>().DOFade(1.0f,1.0f);
		}
	}

	public void HideDialogLayer(){
		if(dialogLayer != null){
			// Input is cut before the 0.3 second fade starts, so the fading layer no longer takes
			// clicks.
			dialogLayer.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
			dialogLayer.gameObject.GetComponent<CanvasGroup>().interactable = false;
			dialogLayer.gameObject.GetComponent<CanvasGroup>().DOFade(0f,0.3f).OnComplete(delegate{
				dialogLayer.gameObject.SetActive(true);
			});
		}
	}
}
