/*
 * Handles reincarnation. initRelicSelectPanel builds a preview of the elf stones the player would
 * earn. Confirming plays the revive effect, then a timed coroutine calls clearData. clearData
 * awards the stones, resets player data, raises the dimension by one and reloads the "new" scene.
 * getElfInfo and addElfStone compute the same formula separately, so a change to one must be
 * copied to the other.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class RTRelicSelect : MonoBehaviour 
{
	public SDReactiveDoor _reactiveDoor;
	public RTLeague _league;

	public SDHomeScene homeScene;

	public Text relicConfirmText;

    // revive
    public Animation rebornAnim;
	
	void Start()
	{
	}
	#region reactive

	public void initRelicSelectPanel()
	{
		// Registers the revive effect in the object pool with a count of 1 when the panel is set
		// up, ahead of confirmReactiveBtnTapped playing that effect.
		SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectRevive, 1);  

		relicConfirmText.text = SDGameManager.T("ReincarnateText") + "\n\n";
        relicConfirmText.text += SDGameManager.T("ElfStoneCalcuInfo") + "\n";
        relicConfirmText.text +=  getElfInfo() + "\n\n";

        relicConfirmText.text += SDGameManager.T("ConfirmRebornText");
	}

    /// <summary>
    /// Sums seven terms: max level-90 (floored at 0), 5-star knights/2, max-level knights,
    /// coins/1,000,000, castle level/3, forgePotion/30 and 5-star equipment/10. The sum is
    /// multiplied by max(0,(level-100)/10+1) using truncating integer division. Example: level 135
    /// gives 45 plus the other terms, times 4. Level 95 gives a multiplier of 1, and any level at
    /// or below 90 gives 0, so the total is 0.
    /// </summary>
    public string getElfInfo()
    {
        string info = string.Empty;
        int totalnum = 0;
        
        info = string.Empty;
        int currLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        int num1 = currLv - 100 + 10;
        if(num1 < 0)
        {
            num1 = 0;
        }
        info += SDGameManager.T("ElfStone_CurrLv") + currLv + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num1+"") + "\n";

        int num2num = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
        int num2 = num2num/2;
        info += SDGameManager.T("ElfStone_5StarKnightsNum") + num2num + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num2+"") + "\n";

        int num3num = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
        int num3 = num3num;
        info += SDGameManager.T("ElfStone_MaxLvKnightsNum") + num3num + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num3+"") + "\n";

        int num4num = PersistentSingleton<SDDataManager>.Instance.GetCoin();
        int num4 = num4num/1000000;
        info += SDGameManager.T("ElfStone_GoldNum") + BigNumber.getBigNumber(num4num) + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num4+"") + "\n";

        int num5num = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int num5 = (int)num5num/3;
        info += SDGameManager.T("ElfStone_GuildNum") + num5num + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num5+"") + "\n";

        int num6num = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
        int num6 = (int)num6num/30;
        info += SDGameManager.T("ElfStone_ForgePotionNum") + num6num + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num6+"") + "\n";

        int num7num = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
        int num7 = (int)num7num/10;
        info += SDGameManager.T("ElfStone_MaxLvEquipNum") + num7num + "->" + SDGameManager.T("ElfStone") + getTextColor("green", num7+"") + "\n";

        totalnum = num1 + num2 + num3 + num4 + num5 + num6 + num7;
        totalnum = totalnum*Mathf.Max(0,(currLv  - 100)/10+1);
        info += string.Format(SDGameManager.T("ElfStone_Dimension_Text"),Mathf.Max(0,(currLv  - 100)/10+1)) + "\n";
        info += "<color="+"#FF7660"+">"+ SDGameManager.T("ElfStoneAvailable") + ":" + totalnum +"</color>";
        
        return info;
    }

    public void confirmReactiveBtnTapped()
    {
        playReactiveAnim();
        StartCoroutine(IEReactiveAnim());
    }

    /// <summary>
    /// Timeline: show the animation and play the sound, wait 3s, hide this panel through its
    /// CanvasGroup (which must exist), clear the data, wait 1.5s, then load the "new" scene.
    /// Resetting openSceneAnimPlayed makes the opening animation play again.
    /// </summary>
    public IEnumerator IEReactiveAnim()
    {
        rebornAnim.gameObject.SetActive(true);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(SDConstants.BtnType.retirement);
        yield return new WaitForSeconds(3f);
		this.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        clearData();
        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.SetInt("openSceneAnimPlayed", 0);
        SLLoadingSceneController.LoadScene("new");
        SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		this.gameObject.SetActive(false);
    }

    /// <summary>
    /// addElfStone must run before resetPlayerData, because it reads the level, coins and counts
    /// that the reset wipes. The refresh-time keys are set back to the same default strings used
    /// for missing keys, and SetupDatas runs last, after all stored values are reset.
    /// </summary>
    public void clearData()
    {
        addElfStone();
		RTHirePanel rtHirePanel = _league.hirePanel.GetComponent<RTHirePanel>();
		PersistentSingleton<SDDataManager>.Instance.resetPlayerData();
        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(1);
        PersistentSingleton<SDDataManager>.Instance.SetDimension(PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);
        _reactiveDoor.initReactiveDoor();

        PlayerPrefs.SetInt("JobsLockState", 0);
        PlayerPrefs.SetInt("ForgeLockState", 0);
        PlayerPrefs.SetString("missionRefreshTime", "19700101000000");
        PlayerPrefs.SetString("goodsRefreshTime", "19700101");
        PlayerPrefs.SetString("employersRefreshTime", "19700101000000");

        PersistentSingleton<SDDataManager>.Instance.SetupDatas();
        if (homeScene)
        {
            homeScene.refreshRedDots();
        }
    }

    /// <summary>
    /// Awards the same total that getElfInfo previews. It uses the same terms and multiplier but
    /// without the text.
    /// </summary>
    public void addElfStone()
    {
        int totalnum = 0;
        int currLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int num1 = currLv - 100 + 10;
        if(num1 < 0)
        {
            num1 = 0;
        }
        int num2num = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
        int num2 = num2num/2;
        int num3num = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
        int num3 = num3num;
        int num4num = PersistentSingleton<SDDataManager>.Instance.GetCoin();
        int num4 = num4num/1000000;
        int num5num = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int num5 = (int)num5num/3;
        int num6num = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
        int num6 = (int)num6num/30;
        int num7num = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
        int num7 = (int)num7num/10;

        totalnum = num1 + num2 + num3 + num4 + num5 + num6 + num7;
        int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension(); 
        totalnum = totalnum*Mathf.Max(0,(currLv  - 100)/10+1);

        PersistentSingleton<SDDataManager>.Instance.changeElfStoneNum(totalnum);
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);

        if (homeScene)
        {
            homeScene.refreshHomeInfo();
        }
    }

	#region anim
    public void playReactiveAnim()
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(new Vector3(0, 0, 200f));
    }

    /// <summary>
    /// Wraps the text in a Unity rich-text color tag. Any color other than red, green or blue
    /// returns an empty string, which drops the text.
    /// </summary>
    public string getTextColor(string color, string txt)
    {
        string info = string.Empty;
        if(color == "red")
        {
            info = "<color="+"#FF0000FF"+">"+ txt +"</color>";
        }
        else if(color == "green")
        {
            info = "<color="+"#68C26CFF"+">"+ txt +"</color>";
        }
        else if(color == "blue")
        {
            info = "<color="+"#3485FFFF"+">"+ txt +"</color>";
        }
        return info;
    }
    #endregion
    #endregion
}
