/*
 * Rolls one random reward after a battle, hides it behind three closed boxes, and grants it when a
 * box is opened. InitAllBonus resets the boxes and calls createRandomBonus, which picks a type by
 * weighted draw and then an id and level from CSV rows through the get helpers, copying the same
 * result into all three slots. A box tap, or a timed auto pick in auto battle, starts a coroutine
 * that fades the boxes, swaps the sprite, calls showBonusN to display the reward and add it
 * through addBonus, then hides the layer. The shared fields bonusLv and canUseInGame carry values
 * between helpers, so the order of calls matters.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDBonus : MonoBehaviour {
	/// <summary>
	/// Slot 1 reward: for Gold the id field holds the coin amount, otherwise a CSV row id; Lv and
	/// EquipType come from the rolled row.
	/// </summary>
	public SDConstants.BonusType bonus1Type;
	public int bonus1Id;
	public int bonus1Lv;
	public int bonus1EquipType;

	public SDConstants.BonusType bonus2Type;
	public int bonus2Id;
	public int bonus2Lv;
	public int bonus2EquipType;

	public SDConstants.BonusType bonus3Type;
	public int bonus3Id;
	public int bonus3Lv;
	public int bonus3EquipType;

	/// <summary>
	/// Box images whose sprite switches between boxState Close and Open and whose alpha the open
	/// coroutines tween.
	/// </summary>
	public Image bonusImg1;
	public Image bonusImg2;
	public Image bonusImg3;

	/// <summary>
	/// Reward panels, hidden on init and shown 0.2 seconds after their box opens.
	/// </summary>
	public Transform bonus1Trans;
	public Transform bonus2Trans;
	public Transform bonus3Trans;

	public Transform light1;
	public Transform light2;
	public Transform light3;

	/// <summary>
	/// Reward icon and label, filled in by showBonusN.
	/// </summary>
	public Image bonus1;
	public Image bonus2;
	public Image bonus3;

	public Text bonusLvText1;
	public Text bonusLvText2;
	public Text bonusLvText3;

	public SDBattleManager battleManager;

	//1, 2, 3번 버튼을 중복으로 누를 수 없게 하기 위해
	public bool isProcessing = false;

	/// <summary>
	/// Index into boxState: Close is 0 and Open is 1, so boxState needs at least two sprites.
	/// </summary>
	enum BoxState { Close, Open }
	public Sprite[] boxState;

	/// <summary>
	/// Level of the last rolled equipment or potion row, written by getEquipGoodId and
	/// getPotionGoodId and read by createRandomBonus. A Gold roll leaves it unchanged, so the slots
	/// keep the previous level.
	/// </summary>
	private int bonusLv;
	/// <summary>
	/// Set by getImageName when it looks up a potion and read by addBonus, so the display step must
	/// run before the potion is added.
	/// </summary>
	private bool canUseInGame = false;

	/// <summary>
	/// Seconds for the box fade, and the wait before the open sprite appears.
	/// </summary>
	private float OPEN_BONUS_TIME = 0.5f;


	void Start () {
	}

	public void InitAllBonus()
	{
		// The reward is rolled first while the boxes stay closed, so nothing is shown until a box
		// opens.
		createRandomBonus();

		bonus1Trans.gameObject.SetActive(false);
		bonus2Trans.gameObject.SetActive(false);
		bonus3Trans.gameObject.SetActive(false);

		light1.gameObject.SetActive(false);
		light2.gameObject.SetActive(false);
		light3.gameObject.SetActive(false);

		// Restores full opacity, since opening a box fades the boxes.
		Color alpha = bonusImg1.color;
		alpha.a = 1.0f;

		bonusImg1.color = alpha;
		bonusImg2.color = alpha;
		bonusImg3.color = alpha;

		bonusImg1.sprite = boxState[(int)BoxState.Close];
		bonusImg2.sprite = boxState[(int)BoxState.Close];
		bonusImg3.sprite = boxState[(int)BoxState.Close];

		// Reopens the boxes to taps; in this class only this method clears the flag.
		isProcessing = false;

		if(SDDataManager.Instance.settingData.isAutoBattle)
		{
			// Auto battle picks a box after three seconds, and that pick goes through the same
			// isProcessing guard as a tap.
			Invoke("autoOpenARandomBonus", 3.0f);
		}
	}

	public void createRandomBonus()
	{
		SDConstants.BonusType bonusType = GetBonusType();

		int bonusId = 0;
		int bonusEquipType = 0;

		if(bonusType == SDConstants.BonusType.Gold)
		{
			// Gold scales with the square of the level: level 10 gives 100 times 0.8 to 1.2, so 80
			// to 120 coins after truncation.
			bonusId = (int)(SDGameManager.Instance.currentLevel * SDGameManager.Instance.currentLevel * Random.Range(0.8f, 1.2f));
		}
		else if(bonusType == SDConstants.BonusType.Potion)
		{
			bonusId = getPotionGoodId();
		}
		else if(bonusType == SDConstants.BonusType.Handheld)
		{
			// getEquipGoodId sets bonusLv as a side effect, and getEquipType then reads the CSV
			// again to map that id's type string to an enum value.
			bonusId = getEquipGoodId("handheld");
			bonusEquipType = getEquipType("handheld", bonusId);
		}
		else if(bonusType == SDConstants.BonusType.Armor)
		{
			bonusId = getEquipGoodId("armor");
			bonusEquipType = getEquipType("armor", bonusId);
		}
		else if(bonusType == SDConstants.BonusType.Stone)
		{
			bonusId = getEquipGoodId("stone");
			bonusEquipType = getEquipType("stone", bonusId);
		}

		//1
		bonus1Type = bonusType;
		// All three slots receive the same roll, so whichever box is opened grants the same
		// reward.
		bonus1Id = bonusId;
		bonus1Lv = bonusLv;
		bonus1EquipType = bonusEquipType;

		//2
		bonus2Type = bonusType;
		bonus2Id = bonusId;
		bonus2Lv = bonusLv;
		bonus2EquipType = bonusEquipType;

		//3
		bonus3Type = bonusType;
		bonus3Id = bonusId;
		bonus3Lv = bonusLv;
		bonus3EquipType = bonusEquipType;
	}

	public int getEquipGoodId(string fileName)
	{
		int returnId = 0;

		// Rows are string dictionaries, and the filter below compares text, so rarity and level
		// must match their ToString form exactly.
		List<Dictionary<string, string>> allDataList = SDDataManager.Instance.ReadFromCSV(fileName);

		List<Dictionary<string, string>> selectedDataList = new List<Dictionary<string, string>>();

		int stage = SDGameManager.Instance.currentLevel;

		// These default odds across five rarity tiers apply at stage 101 and below, and wherever
		// no branch below matches.
		int selectedRarity = SDDataManager.Instance.getRandomRarityByProb(0.60f, 0.36f, 0.04f, 0f, 0f);

		if(stage > 101 && stage < 201)
		{
			selectedRarity = SDDataManager.Instance.getRandomRarityByProb(0.21f, 0.40f, 0.36f, 0.03f, 0f);
		}
		else if(stage > 201 && stage < 301)
		{
			selectedRarity = SDDataManager.Instance.getRandomRarityByProb(0.21f, 0.40f, 0.36f, 0.03f, 0f);
		}
		else if(stage > 301 && stage < 401)
		{
			selectedRarity = SDDataManager.Instance.getRandomRarityByProb(0f, 0.21f, 0.40f, 0.36f, 0.03f);
		}
		else if(stage > 401 && stage < 501)
		{
			selectedRarity = SDDataManager.Instance.getRandomRarityByProb(0f, 0f, 0.60f, 0.36f, 0.04f);
		}

		// Equipment level is stage divided by 20, clamped to 1..10: stage 150 gives 7, stage 250
		// gives 12 and so 10, stage 15 gives 0 and so 1.
		int lvMax = stage / 20 > 10 ? 10 : stage / 20;

		if(lvMax <= 0)
		{
			lvMax = 1;
		}

		for(int i=0; i<allDataList.Count; i++)
		{
			Dictionary<string, string> oneEquipData = allDataList[i];

			if(oneEquipData["rarity"] == selectedRarity.ToString() && oneEquipData["level"] == lvMax.ToString() && oneEquipData["id"] != "9999") //"9999" 가 불가능한 이유는 defaultGoodId 와 같기 때문이다
			{
				selectedDataList.Add(oneEquipData);
			}
		}

		// The int overload of Random.Range excludes the upper bound, so the draw picks uniformly
		// among the matching rows.
		int selectedIndex = Random.Range(0, selectedDataList.Count);
		returnId = SDDataManager.Instance.getInteger(selectedDataList[selectedIndex]["id"]);

		//선택된 장비 데이터의 레벨을 보너스 레벨로 저장하여 보여준다
		bonusLv = SDDataManager.Instance.getInteger(selectedDataList[selectedIndex]["level"]);

		return returnId;
	}

	/// <summary>
	/// Returns the type enum of the row with the given id as an int, or 0 if no row matches or
	/// fileName is none of the three handled names. The loop doesn't break, so with duplicate ids
	/// the last row wins.
	/// </summary>
	public int getEquipType(string fileName, int id)
	{
		int equipType = 0;

		List<Dictionary<string, string>> allDataList = SDDataManager.Instance.ReadFromCSV(fileName);

		for(int i=0; i<allDataList.Count; i++)
		{
			Dictionary<string, string> oneEquipData = allDataList[i];

			if(oneEquipData["id"] == id.ToString())
			{
				if(fileName == "armor")
				{
					equipType = (int)SDDataManager.Instance.getArmorTypeByString(oneEquipData["type"]);
				}
				else if(fileName == "handheld")
				{
					equipType = (int)SDDataManager.Instance.getHandheldTypeByString(oneEquipData["type"]);
				}
				else if(fileName == "stone")
				{
					equipType = (int)SDDataManager.Instance.getStoneTypeByString(oneEquipData["type"]);
				}
			}
		}

		return equipType;
	}

	public int getPotionGoodId()
	{
		int returnId = 0;

		List<Dictionary<string, string>> allDataList = SDDataManager.Instance.ReadFromCSV("potion");

		List<Dictionary<string, string>> selectedDataList = new List<Dictionary<string, string>>();;

		int stage = SDGameManager.Instance.currentLevel;

		// Potion level is stage divided by 20, clamped to 1..5: stage 90 gives 4, stage 130 gives
		// 6 and so 5.
		int lvMax = stage / 20 > 5 ? 5 : stage / 20;

		if(lvMax <= 0)
		{
			lvMax = 1;
		}

		for(int i=0; i<allDataList.Count; i++)
		{
			Dictionary<string, string> onePotionData = allDataList[i];

			if(onePotionData["level"] == lvMax.ToString() && onePotionData["id"] != "99999") //"99999" 가 불가능한 이유는 defaultGoodId 와 같기 때문이다
			{
				selectedDataList.Add(onePotionData);
			}
		}

		int selectedIndex = Random.Range(0, selectedDataList.Count);
		returnId = SDDataManager.Instance.getInteger(selectedDataList[selectedIndex]["id"]);

		//선택된 포션 데이터의 레벨을 보너스 레벨로 저장하여 보여준다
		bonusLv = SDDataManager.Instance.getInteger(selectedDataList[selectedIndex]["level"]);

		return returnId;
	}

	/**
	 * 램덤 bonusType 겅과
	 */
	public SDConstants.BonusType GetBonusType()
	{
		SDConstants.BonusType bonusType = SDConstants.BonusType.Gold;

		// A 100-slot table of type values; a uniform pick from it gives each type its share in
		// percent.
		List<int> probArray = new List<int>(100);

		// Forty slots are always Gold.
		for (int i = 0; i < 40; i++) 
		{
			probArray.Add((int)bonusType);
		}

		// When unequipped armor is at its cap, its 15 slots go to Gold instead; the same swap
		// applies to handheld (15), stone (10) and potion (20). With only armor full, Gold rises
		// to 55 percent.
		bool checkArmorsMax =  SDDataManager.Instance.checkArmorUnequipedUpToMaxNum(false);
		for (int i = 0; i < 15; i++) 
		{
			if(checkArmorsMax)
			{
				probArray.Add((int)SDConstants.BonusType.Gold);
			}
			else
			{
				probArray.Add((int)SDConstants.BonusType.Armor);
			}

		}

		bool checkHandheldsMax =  SDDataManager.Instance.checkHandheldUnequipedUpToMaxNum(false);
		for (int i = 0; i < 15; i++) 
		{
			if(checkHandheldsMax)
			{
				probArray.Add((int)SDConstants.BonusType.Gold);
			}
			else
			{
				probArray.Add((int)SDConstants.BonusType.Handheld);
			}
		}

		bool checkStonesMax =  SDDataManager.Instance.checkStoneUnequipedUpToMaxNum(false);
		for (int i = 0; i < 10; i++) 
		{
			if(checkStonesMax)
			{
				probArray.Add((int)SDConstants.BonusType.Gold);
			}
			else
			{
				probArray.Add((int)SDConstants.BonusType.Stone);
			}
		}

		bool checkPotionMax =  SDDataManager.Instance.checkPotionUpToMaxNum(false);
		for (int i = 0; i < 20; i++) 
		{
			if(checkPotionMax)
			{
				probArray.Add((int)SDConstants.BonusType.Gold);
			}
			else
			{
				probArray.Add((int)SDConstants.BonusType.Potion);
			}
		}

		// An index from 0 to 99 selects a slot, and the stored int is cast back to the enum.
		bonusType = (SDConstants.BonusType)probArray[Random.Range(0, probArray.Count)];

		return bonusType;
	}


	public void autoOpenARandomBonus()
	{
		// The int Range excludes 3, so each box has a one in three chance.
		int rand = UnityEngine.Random.Range(0,3);

		if(rand == 0)
		{
			bonus1BtnTapped();
		}
		else if(rand == 1)
		{
			bonus2BtnTapped();
		}
		else if(rand == 2)
		{
			bonus3BtnTapped();
		}
	}

	public void bonus1BtnTapped()
	{
		// This guard is shared by all three buttons and the auto pick, so only the first press
		// takes effect.
		if(isProcessing == true)
		{
			return;
		}

		isProcessing = true;

		// With openAllBonus set, any tap opens all three boxes without dimming the others.
		if(SDGameManager.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else
		{
			openBonus1();
		}
	}

	public void bonus2BtnTapped()
	{
		if(isProcessing == true)
		{
			return;
		}

		isProcessing = true;

		if(SDGameManager.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else
		{
			openBonus2();
		}
	}

	public void bonus3BtnTapped()
	{
		if(isProcessing == true)
		{
			return;
		}

		isProcessing = true;

		if(SDGameManager.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else
		{
			openBonus3();
		}
	}

	public void openAllBonus()
	{
		// Each call starts its own coroutine, so the three run together and each ends with
		// closeBonusLayer.
		openBonus1(false);
		openBonus2(false);
		openBonus3(false);
	}

	public void openBonus1(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus1(hideOtherBox));
	}

	/// <summary>
	/// Timeline: a 0.5 s fade, then the open sprite, the light and showBonus1, which grants the
	/// reward; 0.2 s later the panel appears, and 1.0 s after that the layer closes, 1.7 s in all.
	/// </summary>
	public IEnumerator IEOpenBonus1(bool hideOtherBox)
	{
		// Dims the other boxes to 0.4 alpha over the same time.
		if(hideOtherBox)
		{
			bonusImg2.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg3.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg1.DOFade(1.0f, OPEN_BONUS_TIME);

		yield return new WaitForSeconds(OPEN_BONUS_TIME);

		bonusImg1.sprite = boxState[(int)BoxState.Open];

		light1.gameObject.SetActive(true);

		showBonus1();

		yield return new WaitForSeconds(0.2f);

		bonus1Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.0f);

		closeBonusLayer();
	}


	public void openBonus2(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus2(hideOtherBox));
	}

	/// <summary>
	/// Follows the same timeline as IEOpenBonus1, for box 2.
	/// </summary>
	public IEnumerator IEOpenBonus2(bool hideOtherBox)
	{
		if(hideOtherBox)
		{
			bonusImg1.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg3.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg2.DOFade(0f, OPEN_BONUS_TIME);

		yield return new WaitForSeconds(OPEN_BONUS_TIME);

		bonusImg2.sprite = boxState[(int)BoxState.Open];

		light2.gameObject.SetActive(true);

		showBonus2();

		yield return new WaitForSeconds(0.2f);

		bonus2Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.0f);

		closeBonusLayer();
	}


	public void openBonus3(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus3(hideOtherBox));
	}

	/// <summary>
	/// Follows the same timeline as IEOpenBonus1, for box 3.
	/// </summary>
	public IEnumerator IEOpenBonus3(bool hideOtherBox)
	{
		if(hideOtherBox)
		{
			bonusImg2.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg1.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg3.DOFade(0f, OPEN_BONUS_TIME);

		yield return new WaitForSeconds(OPEN_BONUS_TIME);

		bonusImg3.sprite = boxState[(int)BoxState.Open];

		light3.gameObject.SetActive(true);

		showBonus3();

		yield return new WaitForSeconds(0.2f);

		bonus3Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.0f);

		closeBonusLayer();
	}

	/**
	 * 보너스 레이어 밑에 있는 반투명 검은 확면을 눌러도 같은 역할을 할수 있게 이 함수를 만드는게 나을것 같다
	 */
	public void closeBonusLayer()
	{
		// Hides the whole layer through the battle manager's gameManager; when all boxes open,
		// this runs once per box.
		battleManager.gameManager.hideBonusLayer();
	}

	/// <summary>
	/// Loads the icon from Resources by type and writes the label, then adds the reward.
	/// getImageName runs before addBonus, and that call is what sets canUseInGame for a potion.
	/// </summary>
	public void showBonus1()
	{
		if(bonus1Type == SDConstants.BonusType.Gold)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			// Gold shows the amount through BigNumber formatting, followed by the translated word.
			bonusLvText1.text = BigNumber.getBigNumber(bonus1Id) + " " + SDGameManager.T("Coins") ;
		}
		else if(bonus1Type == SDConstants.BonusType.Armor)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("armor", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation("Lv.") + bonus1Lv;
		}
		else if(bonus1Type == SDConstants.BonusType.Handheld)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("handheld", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation("Lv.") + bonus1Lv;
		}
		else if(bonus1Type == SDConstants.BonusType.Stone)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("stone", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if(bonus1Type == SDConstants.BonusType.Potion)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus1Type, bonus1Id, bonus1Lv, bonus1EquipType);
	}

	/// <summary>
	/// Does the same as showBonus1, for slot 2.
	/// </summary>
	public void showBonus2()
	{
		if(bonus2Type == SDConstants.BonusType.Gold)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			bonusLvText2.text = BigNumber.getBigNumber(bonus2Id) + " " + SDGameManager.T("Coins");
		}
		else if(bonus2Type == SDConstants.BonusType.Armor)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("armor", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation("Lv.") + bonus2Lv;
		}
		else if(bonus2Type == SDConstants.BonusType.Handheld)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("handheld", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation("Lv.") + bonus2Lv;
		}
		else if(bonus2Type == SDConstants.BonusType.Stone)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("stone", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if(bonus2Type == SDConstants.BonusType.Potion)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus2Type, bonus2Id, bonus2Lv, bonus2EquipType);
	}

	/// <summary>
	/// Does the same as showBonus1, for slot 3.
	/// </summary>
	public void showBonus3()
	{
		if(bonus3Type == SDConstants.BonusType.Gold)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			bonusLvText3.text = BigNumber.getBigNumber(bonus3Id) + " " + SDGameManager.T("Coins");
		}
		else if(bonus3Type == SDConstants.BonusType.Armor)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("armor", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation("Lv.") + bonus3Lv;
		}
		else if(bonus3Type == SDConstants.BonusType.Handheld)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("handheld", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation("Lv.") + bonus3Lv;
		}
		else if(bonus3Type == SDConstants.BonusType.Stone)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/"+ getImageName("stone", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if(bonus1Type == SDConstants.BonusType.Potion)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus3Type, bonus3Id, bonus3Lv, bonus3EquipType);
	}


	/// <summary>
	/// Applies one reward to saved data: Gold adds id as coins, equipment adds one item with its
	/// level and type, and a potion adds one with the canUseInGame value from the last potion
	/// lookup.
	/// </summary>
	public void addBonus(SDConstants.BonusType bonusType, int id, int lv, int type)
	{
		if(bonusType == SDConstants.BonusType.Gold)
		{
			SDDataManager.Instance.ChangeCoin(id);
		}
		else if(bonusType == SDConstants.BonusType.Armor)
		{
			SDDataManager.Instance.addArmor(id, lv, type, 1);
		}
		else if(bonusType == SDConstants.BonusType.Handheld)
		{
			SDDataManager.Instance.addHandheld(id, lv, type, 1);
		}
		else if(bonusType == SDConstants.BonusType.Stone)
		{
			SDDataManager.Instance.addStone(id, lv, type, 1);
		}
		else if(bonusType == SDConstants.BonusType.Potion)
		{
			SDDataManager.Instance.addPotion(id, canUseInGame, 1);
		}
	}

	/// <summary>
	/// Finds the first row whose parsed id equals id and returns its image column; for potions it
	/// also stores whether the potion can be used in game.
	/// </summary>
	public string getImageName(string fileName, int id)
	{
		string imageName = string.Empty;

		List<Dictionary<string, string>> allDataList = SDDataManager.Instance.ReadFromCSV(fileName);

		for(int i=0; i<allDataList.Count; i++)
		{
			Dictionary<string, string> oneEquipData = allDataList[i];

			if(SDDataManager.Instance.getInteger(oneEquipData["id"]) == id)
			{
				imageName = oneEquipData["image"];

				if(fileName == "potion")
				{
					// A value of 1 means usable; any other value gives false.
					canUseInGame = SDDataManager.Instance.getInteger(oneEquipData["canUseInGame"]) == 1 ? true : false;
				}

				break;
			}
		}

		return imageName;
	}
}
