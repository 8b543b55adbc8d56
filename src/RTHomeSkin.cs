/*
 * Tints the home screen's building images and shows one group of chicken decorations according to
 * the player's dimension value. changeSkin reads the dimension at Start and passes it to
 * changeSkinByDimension. That method sets every image's alpha from the dimension, hides all
 * chickens, then activates one group chosen from the dimension.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTHomeSkin : MonoBehaviour {
	public Image imgBg;
	public Image imgTower;
	public Image imgSend;
	public Image imgStore;
	public Image imgKnights;
	public Image imgWeaponshop;
	public Sprite[] spBackgrounds;
	public Sprite[] spTowers;
	public Sprite[] spSends;
	public Sprite[] spStores;
	public Sprite[] spKnights;
	public Sprite[] spWeaponshops;
	public Transform[] chickens;
	public Transform[] chickensGroup1;
	public Transform[] chickensGroup2;
	public Transform[] chickensGroup3;
	public Transform[] chickensGroup4;
	public Transform[] chickensGroup5;
	// Use this for initialization
	void Start () {
		changeSkin ();
	}
	public void changeSkin(){
		int dim = PersistentSingleton<SDDataManager>.Instance.GetDimension ();
		changeSkinByDimension (dim);
	}
	int testIndex = 1;
	public void changeSkinByDimension(int d){
		Debug.Log ("ALEX====dimension:" + d);
		// Dimension 0 returns early and leaves the scene as it was set up.
		if (d == 0) {
			return;
		}
		// Alpha grows by 15 per dimension and caps at 255: dimension 3 gives 45, and dimension 17
		// and above give 255.
		int alpha = Mathf.Min (d * 15,255);
		imgBg.color = new Color32 (255, 255, 255, (byte)alpha);

		imgTower.color = new Color32 (255, 255, 255, (byte)alpha);
		imgSend.color = new Color32 (255, 255, 255, (byte)alpha);
		imgStore.color = new Color32 (255, 255, 255, (byte)alpha);

		imgKnights.color = new Color32 (255, 255, 255, (byte)alpha);

		imgWeaponshop.color = new Color32 (255, 255, 255, (byte)alpha);
	
		foreach (var t in chickens) {
			t.gameObject.SetActive (false);
		}
		int ran = SDDataManager.Rand(0,5,d,0);
		showChikenGroup (ran);
	}
	public void showChikenGroup(int index){
		// Maps the index onto groups 1 to 5: 0 gives 1, 4 gives 5, and 5 wraps to 1. A negative
		// index gives 0 or less and activates no group.
		index = index % 5 + 1;
		if (index == 1) {
			foreach (var t in chickensGroup1) {
				t.gameObject.SetActive (true);
			}
		} else if (index == 2) {
			foreach (var t in chickensGroup2) {
				t.gameObject.SetActive (true);
			}
		} else if (index == 3) {
			foreach (var t in chickensGroup3) {
				t.gameObject.SetActive (true);
			}
		} else if (index == 4) {
			foreach (var t in chickensGroup4) {
				t.gameObject.SetActive (true);
			}
		} else if (index == 5) {
			foreach (var t in chickensGroup5) {
				t.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Steps through dimensions 1, 2, 3 and onward, one per call.
	/// </summary>
	public void TestHomeSkin(){
		changeSkinByDimension (testIndex);
		testIndex++;
	}
}
