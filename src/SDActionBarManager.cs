/*
 * Drives the battle turn-order bar. ActionInit builds one icon per battle unit, each with a fixed
 * speed taken from its position in the unit list. Update slides the icons toward endPos until an
 * awake, living unit arrives. The bar then stops, records that unit as _currentActionUnit and
 * calls SDBattleManager.showNextActionUnit, and the next startAction sends that icon back to its
 * start and resumes movement. isActed limits each icon to one arrival per round, and these flags
 * are cleared when the last list entry reaches the end.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SDActionBarManager : MonoBehaviour {

	private int[] speedLevels;

	public Transform startPosTop;
	
	public Transform startPosBottom;
	
	public Transform endPos;

	public Transform actionUnitPrefab;

	public float actionBarMoveSpeed=0.03f;

	public List<SDActionUnit> allActionUnit;

	public Transform ActionUnitParent;

	public SDActionUnit _currentActionUnit;

	public bool isWaitingAction;

	public SDBattleManager _battleManager;

	// Use this for initialization
	void Start () {
		_battleManager=GetComponentInParent<SDBattleManager>();

		// The list position picks the speed, so the first unit gets 100 and the eleventh gets 50;
		// ActionInit therefore needs at most 11 units.
		speedLevels=new int[]{
			100,90,85,83,80,
			75,
			70,65,60,55,50
		};


		}
	//行动条初始化
	public void ActionInit(List<SDBattleUnit> allUnits)
	{

		// The bar is frozen while icons are rebuilt so Update does not move half-built entries.
		stopAction();   

		//销毁子物体
		foreach(Transform go in ActionUnitParent){
			Destroy(go.gameObject);

		}

		allActionUnit=new List<SDActionUnit>();

		for(int n=0;n<allUnits.Count;n++)
		{
			SDBattleUnit unit=allUnits[n];
			Transform newActionUnit=Instantiate(actionUnitPrefab)as Transform;
			newActionUnit.parent=ActionUnitParent;
			SDActionUnit unitImageComponent=newActionUnit.GetComponent<SDActionUnit>();
			unitImageComponent.speed=speedLevels[n];



			// The sorting order equals the speed, so faster icons draw above slower ones.
			newActionUnit.GetComponent<Canvas>().sortingOrder=speedLevels[n];

			if (unit._battleUnitType == SDConstants.CharacterType.Enemy) {
				newActionUnit.position = startPosBottom.position;
				unitImageComponent.isEnemy=true;

				if(unit.isBoss){
					// Bosses use half the head-model scale of regular enemies.
					unitImageComponent.headImage.initCharacterModelById(unit.unityId,(SDConstants.CharacterAnimType)SDConstants.CharacterAnimType.Enemy,0.15f,true);
				}else{
					unitImageComponent.headImage.initCharacterModelById(unit.unityId,(SDConstants.CharacterAnimType)SDConstants.CharacterAnimType.Enemy,0.3f,true);
				}
			} else {
				newActionUnit.position = startPosTop.position;
				unitImageComponent.isEnemy=false;

				int hashcode=unit.unityHashcode;
				int heroId=SDDataManager.Instance.getHeroIdByHashCode(hashcode);
				int heroType=heroId/100000;

				unitImageComponent.headImage.initCharacterModel(hashcode,(SDConstants.CharacterAnimType)heroType,0.3F);

			}

			newActionUnit.localScale=new Vector3(1,1,1);
			//更新state
			if(unit._currentSleepState==SDConstants.SleepType.Sleep){
				unitImageComponent.stateBgImage.sprite=unitImageComponent.stateSprites[1];
			}else{
				unitImageComponent.stateBgImage.sprite=unitImageComponent.stateSprites[0];
			}
			unitImageComponent._battleUnit=unit;

			unitImageComponent.isActed=false;

			allActionUnit.Add(unitImageComponent);

			if(unit.isDead)
			{	
				// Dead units still get a hidden icon, so refreshAllUnitStates can reactivate it
				// once isDead clears.
				newActionUnit.gameObject.SetActive(false);
			}
			}

		startAction();
	}

	//设置开始行动
	public void startAction()
	{
		resetLastActionUnit();
		isWaitingAction=false;

	}


	public void stopAction()
	{
		isWaitingAction=true;
	}

	//重置所有行动单位 全部都能行动
	public void resetAction()
	{
		for(int n=0;n<allActionUnit.Count;n++)
		{
			allActionUnit[n].isActed=false;
		}
	}


	public void refreshAllUnitStates()
	{
		for(int n=0;n<allActionUnit.Count;n++)
		{
			if(allActionUnit[n]._battleUnit.isDead)
			{	
				//从动作条上消失
				allActionUnit[n].gameObject.SetActive(false);
			}else{
				//重新出现
				if(allActionUnit[n].gameObject.activeSelf==false){
					allActionUnit[n].gameObject.SetActive(true);
				}

				//更新state
				if(allActionUnit[n]._battleUnit._currentSleepState==SDConstants.SleepType.Sleep){
					allActionUnit[n].stateBgImage.sprite=allActionUnit[n].stateSprites[1];
				}else{
					allActionUnit[n].stateBgImage.sprite=allActionUnit[n].stateSprites[0];
				}

			}

		}
	}
	//按照speed移动Action单位

	void Update () {
		// Nothing moves while a unit is taking its turn, before ActionInit has run, or while the
		// game is paused.
		if (isWaitingAction || allActionUnit==null || SDGameManager.Instance.isGamePaused) {

			return;
		}

		for(int n=0;n<allActionUnit.Count;n++)
		{
			if(allActionUnit[n].isActed==false)
			{
				if(allActionUnit[n].transform.position.x<endPos.position.x)
				{
					// The step is deltaTime × 0.03 × speed at the default rate, so speed 100
					// covers 3 world units per second and speed 50 covers 1.5.
					allActionUnit[n].transform.position+=new Vector3(Time.deltaTime*actionBarMoveSpeed*allActionUnit[n].speed,0,0);
				}

				if(allActionUnit[n].transform.position.x>=endPos.position.x)
				{

					//死了
					if(allActionUnit[n]._battleUnit.isDead)
					{
						//复位
						resetActionUnitPos(allActionUnit[n]);
						//设置成已行动
						allActionUnit[n].isActed=true;
					}else{
						//没死
						//睡眠中
						if(allActionUnit[n]._battleUnit._currentSleepState==SDConstants.SleepType.Sleep)
						{
							//睡眠中 设置回去
							//复位
							resetActionUnitPos(allActionUnit[n]);
							//设置成已行动
							allActionUnit[n].isActed=true;
							// A sleeping unit loses its turn but the battle manager is still
							// notified, and the bar keeps moving.
							_battleManager.showNextActionUnit();		
						}else{
							//清醒
							//清醒着暂停 不继续了
							stopAction();

							_currentActionUnit=allActionUnit[n];

							//设置成已行动
							allActionUnit[n].isActed=true;




							
							_battleManager.showNextActionUnit();

							if(n==allActionUnit.Count-1)
							{
								//重置已行动的为待行动
								resetAction();
							}

							
							// Breaking skips the remaining icons this frame, so only one unit
							// starts a turn at a time.
							break;
						}
					}
					if(n==allActionUnit.Count-1)
					{
						//重置已行动的为待行动
						resetAction();
					}
				}

			}
		}

	}

	public void resetLastActionUnit()
	{
		//复位当前的actionUnit 到初始位置
		if(_currentActionUnit!=null){
			// Only an icon that actually reached endPos is sent back.
			if(_currentActionUnit.transform.position.x>=endPos.position.x ){

				resetActionUnitPos(_currentActionUnit);
			}
		}

	}

	public void resetActionUnitPos (SDActionUnit unit)
	{
		if (unit.isEnemy) {
			unit.transform.position = startPosBottom.position;
		} else {
			unit.transform.position = startPosTop.position;
		}
	}



}
