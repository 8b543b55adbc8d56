/*
 * Fills one slot of the hiring screen from the employer stored at employerIndex. updateEmployer
 * either blanks an already hired slot and disables its button, or rebuilds the SDHero child
 * through setHero and shows its model, frame, career icon, level, name and fighting power. setHero
 * reads the employerID field, so it only gives the right hero after updateEmployer has copied the
 * id from the stored employer.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class RTSingleHireItem : MonoBehaviour {
	public int employerIndex;
    public CharacterModelController employerImg;
	
	public Button employerBtn;
	public Text employerNameText;
	public Text employerLvText;

	public int employerID;
	public int employerLv;
	
	public SDSingleItem singleEmployer;
	public Text employerEmptyText;

	public Image frameImg;
    public Text levelText;

    public SDHero _hero;

	/// <summary>
	/// The SDHero child is cached once here; setHero and the name and power display all rely on it.
	/// </summary>
	void Awake(){
        _hero = GetComponentInChildren<SDHero>();
    }
	
	public void updateEmployer(){

		var employerInfo = PersistentSingleton<SDDataManager>.Instance.getEmployer(employerIndex);
		employerID = employerInfo.employerId;
		employerLv = employerInfo.employerLv;
		int Job = (employerID/100000);
		// A hired employer leaves the slot showing only the empty text with its labels, career
		// icon and model cleared.
		if (employerInfo.isHired) {
			employerBtn.enabled = false;
			employerEmptyText.gameObject.SetActive(true);
			employerLvText.text = "";
			
			singleEmployer.careerImg.sprite = Resources.Load<Sprite>("Sprites/empty");

            employerImg.setEmptyCharacterModel();
		
			employerNameText.text = "";
			singleEmployer.fightForceText.text = "";
			
			
		}
		else{
            // Must run before the name and fighting power lines below, which read the stats it
            // loads into _hero.
            setHero();
            employerBtn.gameObject.SetActive(true);

            employerEmptyText.gameObject.SetActive(false);
            employerBtn.enabled = true;
            // The career is the id divided by 100000: an id of 312345 gives 3, which is used as
            // the animation type and as the career icon index.
            var animType = (SDConstants.CharacterAnimType)(employerID / 100000);
            employerImg.initCharacterModelById(employerID, animType, SDConstants.KNIGHTS_BIG_MODLE_RATIO,true);


            // Frames are indexed by employerLv minus one, so level 1 uses the first frame.
            singleEmployer.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBattleFrameSps[employerLv - 1];
        
            singleEmployer.careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)animType];

			// The shown level is derived from experience; employerLv only selects the frame and
			// fills itemLevel.
			employerLvText.text = ""+PersistentSingleton<SDDataManager>.Instance.getLevelByExp(employerInfo.employerExp);
			singleEmployer.itemId = employerID;
			singleEmployer.itemExp = employerInfo.employerExp;
			singleEmployer.itemLevel = employerLv;
		
			employerNameText.text = SDGameManager.T(_hero.Name);
			int fightForce = PersistentSingleton<SDDataManager>.Instance.getKnightPower(_hero.HP,_hero.STR,_hero.MGDamage,_hero.MP,
					PersistentSingleton<SDDataManager>.Instance.getLevelByExp(employerInfo.employerExp));
			singleEmployer.fightForceText.text = ""+fightForce;
			
		}

	}
    public void setHero() {
        var employerInfo = PersistentSingleton<SDDataManager>.Instance.getEmployer(employerIndex);
        int employerId = employerID;
        int exp = employerInfo.employerExp;

        int Job = (employerId / 100000);
        // Base stats come from GetHeroDataByID, and the hero is built at the level derived from
        // the stored experience.
        var employerData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(employerId, 0);

        int heroLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);
        _hero.initHeroData((SDConstants.CareerType)Job, heroLevel, employerData.starNum, (float)employerData.hp, (float)employerData.str, (float)employerData.def,
          employerData.speed, (float)employerData.cri, (float)employerData.criDmg, (float)employerData.dodge, (float)employerData.dmgReduction,
         (float)employerData.dmgReflection, (float)employerData.goldRate, (float)employerData.mgDamage, (float)employerData.mgRate,
          (float)employerData.mp, (float)employerData.hpRegenPerTurn, employerData.heroid, employerData.name);

        // Relic bonuses are applied after initHeroData so they act on the freshly loaded stats.
        _hero.addRelicEffect();
    }
}
