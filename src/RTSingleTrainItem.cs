using UIAnimations;
using UnityEngine;
using UnityEngine.UI;

/* Summary
 * This script is called from TrainPanel.The script act as the main controller for the represent of this knight.
 * 1.Represent the character model,the frame,the Level of the specific knight,if the position is empty represent a empty character model
 * 2.handle the add button and remove button tapped event.
 */ 
public class RTSingleTrainItem : MonoBehaviour
{
    //Knight data
    public CharacterModelController itemImg;
    public Image frameImg;
    public Image careerImg;
    public Transform addBtn;
    public Transform removeBtn;
    public Text levelText;
    public Text nameText;
    public int itemId;
    public int itemExp;
    public int itemTrainExp;
    public int itemHashcode;
    public int itemLevel;
    public RTTrainPanel trainPanel;

    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Fills the slot from the owned hero with this hashcode. trainPanel must already hold the star
    /// number and level of the knight being trained.
    /// </summary>
    public void InitKnight(int heroHashcode)
    {
        removeBtn.gameObject.SetActive(true);
        addBtn.gameObject.SetActive(false);

        //Get hero data from play data by hashcode
        GameDataEditor.GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
        //Init playerData
        itemId = heroData.id;
        itemHashcode = heroData.hashCode;
        itemExp = heroData.exp;
        SDDataManager.ROHeroData heroDataRO = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroData.id, heroData.starNumUpgradeTimes);
        //Init trainExp:how much exp can be give to other knights
        int trainKnightStarNum = trainPanel.trainKnightStarNum;
        int trainKnightLevel = trainPanel.trainKnightLevel;
        int heroLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(heroData.exp);

        // This is the experience this hero gives when used as training material.
        itemTrainExp = getTrainExp(heroLevel, heroData.exp, heroDataRO.starNum, trainKnightLevel, trainKnightStarNum);
        //Init char model by id and shade it for aura
        SDConstants.CharacterAnimType type = (SDConstants.CharacterAnimType)((int)itemId / 100000);
        itemImg.initCharacterModel(itemHashcode, type, SDConstants.KNIGHTS_MODLE_RATIO);
        //Init char frame by star number
        levelText.gameObject.SetActive(true);
        // The frame index is lv + starNumUpgradeTimes - 1, so the sum must be at least 1.
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityFrameSps[heroData.lv + heroData.starNumUpgradeTimes - 1];
        careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)type];
        levelText.text = "" + heroLevel;
        if (nameText)
        {
            nameText.text = SDGameManager.T(heroData.name);
        }
    }

    /// <summary>
    /// Only exp and starNum affect the result; the gaps are computed but not used. For example, exp
    /// 300 with 2 stars gives max(30,5)*2 + 6^2 = 96, and the floor means at least 10 + 6^starNum.
    /// </summary>
    public int getTrainExp(int level, int exp, int starNum, int targetKnigtLevel, int trainKnightStarNum)
    {
        int expNum = 0;
        int starNumGap = starNum - trainKnightStarNum;
        int levelGap = level - targetKnigtLevel;
        expNum = Mathf.Max(exp / 10, 5) * 2 + (int)Mathf.Pow(6, starNum);
        return expNum;
    }

    //Init the empty item
    public void initEmpty()
    {
        // itemId 0 marks the slot as empty. The hashcode is kept, so remove is hidden in this
        // state.
        itemId = 0;
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityFrameSps[0];
        removeBtn.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);
        addBtn.gameObject.SetActive(true);
        itemImg.setEmptyCharacterModel();
        careerImg.sprite = Resources.Load<Sprite>("Sprites/empty");
    }

    //Remove a Knigt
    public void removeBtnTapped()
    {
        RTTrainPageController trainPageController = GetComponentInParent<RTTrainPageController>();
        trainPageController.removeTrainKnight(itemHashcode);
    }
}
