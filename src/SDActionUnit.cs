/*
 * Holds the data for one icon on the turn-order bar; SDActionBarManager sets its speed, side,
 * linked battle unit and sleep-state sprite and moves it every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SDActionUnit : MonoBehaviour {
	public CharacterModelController headImage;

	public Image stateBgImage;

	public int speed;

	public Sprite[]stateSprites;
	public bool isActed;

	public SDBattleUnit _battleUnit;

	public bool isEnemy=false;

	// Use this for initialization
	void Start () {

	}

	public void ActionUnitInit()
	{ 


		
	}
}
