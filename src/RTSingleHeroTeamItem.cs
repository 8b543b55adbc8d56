/*
 * A hero-seat slot on a team screen: initHero fills it from a hero hashcode, where 0 means empty.
 * Seat unlock state lives in PlayerPrefs keys "seatUnlocked"+index. Buying a seat spends coins and
 * then re-runs initHero. Taps on an unlocked seat are passed to the parent SDHeroSelect along with
 * this slot's index.
 */
using UnityEngine;
using TableTool;
using GameDataEditor;
using DG.Tweening;
using UnityEngine.UI;

public class RTSingleHeroTeamItem :MonoBehaviour 
{

	public int index;

	protected SDHeroSelect _heroSelect;
	
	public int heroHashcode;

	public CharacterModelController heroModel;

	public Image frameImg;

	public Image addImg;

	public Image careerImg;

	public Sprite[] rarityFrameSps;

	public Text levelText;

	public Text nameText;

	public Text fightForceText;

	public Transform unlockBtn;

	public bool isSeatUnlocked=true;

	public Text unlockPrice;
	// Use this for initialization
	void Start () 
	{

		_heroSelect=GetComponentInParent<SDHeroSelect>();

	}
	
	/// <summary>
	/// refreshUnlockBtn runs first so the lock button and addImg match the stored seat state before
	/// the hero or empty layout is drawn.
	/// </summary>
	public void initHero(int hashcode)
	{
		heroHashcode=hashcode;
		refreshUnlockBtn();
		if(heroHashcode==0){
		
			initEmptyHero();
			return;
		}
		addImg.gameObject.SetActive(false);
		int id=SDDataManager.Instance.getHeroIdByHashCode(heroHashcode);

		GameDataEditor.GDEHeroData heroData=SDDataManager.Instance.GetHeroOwnedByHashcode(heroHashcode);


		SDDataManager.ROHeroData hero =SDDataManager.Instance.GetHeroDataByID(id, heroData.starNumUpgradeTimes);

		// The hero type is the id divided by 100000, so an id of 203015 gives 2, which picks both
		// the animation type and the careerIconSps entry.
		int heroType=id/100000;
		heroModel.initCharacterModel(heroHashcode,(SDConstants.CharacterAnimType)heroType,SDConstants.KNIGHTS_MODLE_RATIO);

		fightForceText.text=string.Empty+SDDataManager.Instance.getHeroWithEquipFightForce(heroHashcode);
		levelText.gameObject.SetActive(true);

		// starNum is 1-based, so a 1-star hero uses rarityFrameSps[0].
		frameImg.sprite=rarityFrameSps[hero.starNum-1];
		 
		careerImg.sprite=SLEffectManager.Instance.careerIconSps[heroType];
		levelText.text=string.Empty+SDDataManager.Instance.getLevelByExp(heroData.exp);
		nameText.text=SDGameManager.GetTranslation(hero.name);

	}

	public void refreshUnlockBtn()
	{
		// Seat 0 is open from the start; other seats count as open only once their key holds 1.
		if(index==0){
			isSeatUnlocked=true;
		}else{
			isSeatUnlocked=PlayerPrefs.GetInt("seatUnlocked"+index,0)==1;
		}

		unlockBtn.gameObject.SetActive(!isSeatUnlocked);
		addImg.gameObject.SetActive(isSeatUnlocked);
		unlockPrice.text="<color=#FFFFFF>①</color>"+BigNumber.getBigNumber(getUnlockPrice());
	
	}


	public void initEmptyHero()
	{
		fightForceText.text=string.Empty;
		nameText.text=string.Empty;
		levelText.gameObject.SetActive(false);

		heroModel.setEmptyCharacterModel();

		frameImg.sprite=rarityFrameSps[0];
		careerImg.sprite=Resources.Load<Sprite>("Sprites/empty");

		addImg.gameObject.SetActive(isSeatUnlocked);
	}


	public void heroBtnTapped()
	{
		if(!isSeatUnlocked){
			return;
		}
		// Fetched here as well because a tap can arrive before Start has run.
		if(_heroSelect==null){
			_heroSelect=GetComponentInParent<SDHeroSelect>();
		}
		_heroSelect.heroBtnTapped(index);
	}

	public void unlockBtnTapped()
	{
		int unlockPrice=getUnlockPrice();

		if(SDDataManager.Instance.GetCoin()>=unlockPrice){

			// Seats must be bought in order: apart from seat 1, the previous seat's key must
			// already be 1, otherwise no coins are taken.
			if(index!=1){
				if(PlayerPrefs.GetInt("seatUnlocked"+(index-1),0)==0){
					//前一个人没解锁
					string content=SDGameManager.T ("UnlockPreFirst");
					SLPopoutController.CreatePopoutMessage(content, 901,null);
					return;
				}
			}

			SDDataManager.Instance.ChangeCoin(-unlockPrice);
			PlayerPrefs.SetInt("seatUnlocked"+index,1);
			initHero(heroHashcode);
		}else{
			string content=SDGameManager.T ("CoinsNotEnough");
			SLPopoutController.CreatePopoutMessage(content, 901,null);
		}

	}
	//购买价格
	public int getUnlockPrice()
	{ int price=200;
		// Indices 1 to 5 cost 200, 1000, 5000, 20000 and 100000; any other index falls back to
		// 200.
		if(index==1){
			price=200;
		}
		else if(index==2){
			price=1000;
		}
		else if(index==3){
			price=5000;
		}
		else if(index==4){
			price=20000;
		}
		else if(index==5){
			price=100000;
		}
		return price;

	}
	


}
