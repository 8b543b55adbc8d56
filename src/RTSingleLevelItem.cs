/*
 * Shows one level-select button covering ten floors from startLv and picks its background from the
 * lock state and the player's furthest passed level. A tap on an unlocked button resets
 * SDGameManager's per-run values and loads GameScene.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

/* Summary
 * This script is called from SLLevelController.cs. The use of this script is to register every single level item
 * 
 * 
 */
public class RTSingleLevelItem : MonoBehaviour
{
    //id,pass start level,Lock status
    public Text levelText;
    /// <summary>
    /// First floor of this group. The label and highlight range cover startLv through startLv + 9.
    /// </summary>
    public int startLv;
    public Image lockImg;
    public bool isLevelLocked;
    public CanvasGroup bgCanvasGroup;
    public Image bgImage;
    /// <summary>
    /// Index 1 is used when locked, 2 for the group holding the furthest passed level, and 0 for
    /// other unlocked groups.
    /// </summary>
    public Sprite[] bgSprites;

    // Use this for initialization
    void Start()
    {
    }
        
    public void initSingleLevelItem()
    {
            //level name
            levelText.text = startLv + "-" + (startLv + 9) + "F";
            creatRandomEnemyByLevel();
            if (isLevelLocked)
            {
                lockImg.gameObject.SetActive(true);
                bgImage.sprite = bgSprites[1];
                bgCanvasGroup.alpha = 1;
            }
            else
            {
                lockImg.gameObject.SetActive(false);
                int maxLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
                // Example: startLv 11 covers 11 to 20, so a max pass level of 15 selects the
                // highlight sprite.
                if (maxLv <= (startLv + 9) && maxLv >= (startLv))
                {
                    bgImage.sprite = bgSprites[2];
                }
                else
                {
                    bgImage.sprite = bgSprites[0];
                }
                bgCanvasGroup.alpha = 1;
        
            }
    }

    //single level button tapped
    public void levelBtnTapped()
        {
            // A locked group only shows a message and starts nothing.
            if (isLevelLocked)
            {
                //show message
                string msg = SDGameManager.T("PassLevelFirst");
                SLPopoutController.CreatePopoutMessage(msg, 901, null);
            }
            else
            {
                //Chekc if the formation is empty
                if(PersistentSingleton<SDDataManager>.Instance.checkIFHeroTeamEmpty()){
                    //Select 1 knight first
                    string msg2 = SDGameManager.T("Select1Knight");
                    SLPopoutController.CreatePopoutMessage(msg2, 901, null);
                    return;
                }
                // Coin balance at run start, kept in SDGameManager alongside the other run values.
                PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
                //init global game values
                PersistentSingleton<SDGameManager>.Instance.isGameFinished = false;
                // A fresh zeroed array each run, so drops from an earlier run are not carried
                // over.
                PersistentSingleton<SDGameManager>.Instance.dropMaterials = new int[SDConstants.materialTypeNum];
                for (int i = 0; i < SDConstants.materialTypeNum; i++)
                {
                    PersistentSingleton<SDGameManager>.Instance.dropMaterials[i] = 0;
                }
                PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes = 0;
                // Max pass level before the run, stored so later code can compare against it.
                PersistentSingleton<SDGameManager>.Instance.lastMaxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
                //To change scene
                PersistentSingleton<SDGameManager>.Instance.startLevel = startLv;
                PersistentSingleton<SDGameManager>.Instance.currentLevel = startLv;
                // An empty name is set before LoadScene for the transition into GameScene.
                SLLoadingSceneController.loadingScenePreAnimationName = "";
                SLLoadingSceneController.LoadScene("GameScene");
            }
        }

        //Create random monsters of this level
        public void creatRandomEnemyByLevel()
        {

        }

}
