/*
 * Clears the panel's red dot and initialises every job entry, resets the scroll view to its
 * origin, and fades the panel out on close.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class RTJobsPanel : MonoBehaviour {
	public RTSingleJob[] jobs;
	public RTBasicRedDotController reddotController;
	public Transform goldTarget;
	public ScrollRect scrollRect;
	// Use this for initialization
	void Start () {	
	}
	public void initJobsPanel(){
		reddotController.hideRedDot ();
		for(int i=0;i<jobs.Length;i++){
			jobs [i].initJob ();
		}	
	}
	public void resetScollViewPosition(){
		scrollRect.content.localPosition = new Vector3 (0, 0, 0);
	}
	public void closeBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
	}
}
