/*
 * Shows reincarnation info (elf stone count and reborn times) only once the stored dimension is
 * nonzero. It opens the relic info and relic store panels with a fade-in, and plays the relic
 * store tutorial once, two seconds after the first eligible init.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class RTRebornInfo : MonoBehaviour 
{
    public Text elfStoneNumText;
    public Text rebornTimesText;

    public Transform rebornInfoPanel;
    public Transform rebornStorePanel;

    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;

	void Start()
	{
		// The observer name matches the ElfStoneNumberChanged method below, which refreshes the
		// stone count text.
		NotificationCenter.DefaultCenter.AddObserver(this, "ElfStoneNumberChanged");  
	}

    public void initRebornInfoPanel()
    {
        int Dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        if(Dimension == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            ElfStoneNumberChanged();
            rebornTimesText.text = SDGameManager.T("RebornTimes") + Dimension;

            // The flag is saved before the coroutine starts, so the tutorial is not offered again
            // even if the panel closes during the 2-second wait.
            if(PlayerPrefs.GetInt("FirstTimeShowRelicStore", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstTimeShowRelicStore",1);
                StartCoroutine(IEShowRelicStoreTut());
            }
        }
    }

    public IEnumerator IEShowRelicStoreTut()
    {
        yield return new WaitForSeconds(2);
        popoutIntro.StartTut(tutsManager.tut_relic_store);
    }

	public void ElfStoneNumberChanged()
	{
        if (elfStoneNumText != null)
        {
            elfStoneNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getElfStoneNum());
        }
	}
    
    /// <summary>
    /// Resets the scale before fading in, then lets the panel's RTElfInfoPanel fill itself.
    /// </summary>
    public void rebornInfoBtntapped()
    {
       rebornInfoPanel.localScale = Vector3.one;
       PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornInfoPanel);
       RTElfInfoPanel rtelfInfo = rebornInfoPanel.GetComponent<RTElfInfoPanel>(); 
       rtelfInfo.initElfInfoPanel();
    }

    public void rebornStorebtnTapped()
    {
        rebornStorePanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornStorePanel);
        RTElfStorePanel rtelfStore = rebornStorePanel.GetComponent<RTElfStorePanel>(); 
        rtelfStore.initElfStorePanel();
    }
}
