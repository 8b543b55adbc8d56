/*
 * Holds an enemy's combat stats, copied from its SDEnemy data, and rolls and shows material drops
 * for it. Drops are drawn from a weighted pool built from the material CSV rows whose level range
 * contains the current level. showDropItem makes one chance-based single drop, and showDropItems
 * grants a batch. Each dropped item is added through the data manager, announced in a popout,
 * counted in the game manager's dropMaterials array, and then shown by a DOTween rise-and-fade
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GUIAnimator;
using Stores;
using UnityEngine;
using UnityEngine.UI;

public class SDEnemyController : SDBasicProperty
{
    public SDConstants.StateType _currentState;
    public SDConstants.HealthType _currentHealthState;
    public string dropItemStr;

    public SDEnemy _enemy;

    public Image dropItemImg;
    public Transform dropItems;

    public bool isFacingRight = true;

    /// <summary>
    /// These values drive both drop animations: a 0.6 second rise of 100 local units with scaling
    /// to 1.3. The fade starts 0.3 seconds after the rise ends.
    /// </summary>
    private float MOVE_UP_TIME = 0.6f;
    private float MOVE_UP_HEIGHT = 100f;
    private float MOVE_UP_SCALE = 1.3f;

    private void Awake()
    {
    }
    
    #region DropItem

    /// <summary>
    /// Returns a pool in which each eligible id appears weight / 10 times, so a uniform pick from
    /// it is weighted. For example, a row with weight 35 adds its id 3 times, and weights under 10
    /// add nothing. Only rows whose minLV to maxLV range, both ends inclusive, holds the current
    /// level are counted.
    /// </summary>
    public List<int> getDropItemsId()
    {
        int currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        int maxLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int minLV = 0;
        int maxLV = 0;
        
        List<int> randomPickItems = new List<int>();
        List<Dictionary<string, string>> materialData =
            PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int j = 0; j < materialData.Count; j++)
        {
            var data = materialData[j];
            minLV = PersistentSingleton<SDDataManager>.Instance.getInteger(data["minLV"]);
            maxLV = PersistentSingleton<SDDataManager>.Instance.getInteger(data["maxLV"]);
            if (currentLevel >= minLV && currentLevel <= maxLV)
            {
                int weight = PersistentSingleton<SDDataManager>.Instance.getInteger(data["weight"]) / 10;
                int id = PersistentSingleton<SDDataManager>.Instance.getInteger(data["id"]);
                // Stones 10021 to 10024 are granted by showDropItems through ConStone instead of
                // through this pool.
                if (id < 10021) // exclude condense stones
                {
                    for (int k = 0; k < weight; k++)
                        randomPickItems.Add(id);
                }
            }
        }
        return randomPickItems;
    }
    
    public int getDropItemId()
    {
        int dropValue = 0;
        List<int> randomPickItems = getDropItemsId();
        // Random.Range with int bounds excludes the upper bound, so every pool index can be
        // picked. If no row fits the level, the pool is empty and this index throws.
        dropValue = randomPickItems[Random.Range(0,randomPickItems.Count)];
        return dropValue;
    }
    #endregion
    
        #region TestGetDropItemsRate

        public void showDropItem()
        {
                int currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
                // Rounds the level up to the next multiple of 100; for example, 150 gives 200 and
                // 200 stays 200.
                int levelBenchmark = ((currentLevel - 1) / 100)*100 + 100; //benchmark level
                // The chance climbs through each block of 100 levels. Level 1 gives about 0.305,
                // level 150 gives 0.675, level 200 gives 0.8, and level 201 falls back to about
                // 0.635.
                float dropRate = (1.0f - (float) (levelBenchmark - currentLevel) /(float)levelBenchmark) * 0.5f + 0.3f;
                if (Random.Range(0f, 1f) < dropRate)
                {
                        int drop_items_id = getDropItemId();
                        PersistentSingleton<SDDataManager>.Instance.addMaterial(drop_items_id, 1);
                        string messageText = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById((drop_items_id)) + "+1";
                        SLPopoutController.CreatePopoutMessage(messageText, 901, null);
                        // Material ids map to array slots by their remainder modulo 10000 minus 1;
                        // for example, 10003 is counted at index 2.
                        PersistentSingleton<SDGameManager>.Instance.dropMaterials[drop_items_id%10000 - 1] +=1;
                        dropItemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + drop_items_id);
                        StartCoroutine(IEShowDropItemAnim());
                }
        }

        public IEnumerator IEShowDropItemAnim()
        {
                dropItemImg.gameObject.SetActive(true);
                Transform t = dropItemImg.transform;
                // The rise and scale tweens run together. The coroutine then waits 0.3 seconds
                // past their end before fading the image out.
                ShortcutExtensions.DOLocalMoveY(t, t.localPosition.y + MOVE_UP_HEIGHT, MOVE_UP_TIME);
                ShortcutExtensions.DOScale(t, new Vector3(MOVE_UP_SCALE,MOVE_UP_SCALE,1f), MOVE_UP_TIME);
                yield return new WaitForSeconds(MOVE_UP_TIME + .3f);
                ShortcutExtensions46.DOFade(dropItemImg,0f,.3f);
        }
        
        public void showDropItems()
        {
                List<int> randomPickItems = getDropItemsId();
                
                // imgs needs at least count entries, up to 10, because each drop is written to
                // imgs[i].
                Image[] imgs = dropItems.GetComponentsInChildren<Image>();
                // Int Random.Range excludes its maximum, so there are 5 to 10 drops. The first 1
                // to 3 become condense stones, and below level 50 none do.
                int count = Random.Range(5, 11);
                int conCount = Random.Range(1, 4);
                int currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
                if (currentLevel < 50) conCount = 0;
                // Moves up one stone tier per 100 levels, capped at 10024. Level 50 gives 10021,
                // level 150 gives 10022, and level 300 and above give 10024.
                int ConStone = 10020 + (currentLevel / 100 + 1);
                if (ConStone > 10024) ConStone = 10024;
                for (int i = 0; i < count; i++)
                {
                    // A pool item is drawn on every pass, even when it is then replaced by the
                    // stone, so the pool must not be empty.
                    int dropValue = randomPickItems[Random.Range(0,randomPickItems.Count)];
                    if (i < conCount)
                    {
                        dropValue = ConStone;
                    }
                    PersistentSingleton<SDDataManager>.Instance.addMaterial(dropValue, 1);
                    string messageText = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById((dropValue)) + "+1";
                    SLPopoutController.CreatePopoutMessage(messageText, 901, null);
                    PersistentSingleton<SDGameManager>.Instance.dropMaterials[dropValue%10000 - 1] +=1;
                    imgs[i].sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + dropValue);
                }
                
                StartCoroutine(IEShowDropItemsAnim());
        }

        public IEnumerator IEShowDropItemsAnim()
        {
                CanvasGroup cg = dropItems.GetComponent<CanvasGroup>();
                ShortcutExtensions46.DOFade(cg, 1f,.2f);
                // Every child image is animated, including any that showDropItems gave no new
                // sprite.
                Image[] imgs = dropItems.GetComponentsInChildren<Image>();
                foreach (var img in imgs)
                {
                        Transform t = img.transform;
                        // Each icon rises between 90 and 109 units, since the int Random.Range(0,
                        // 20) gives 0 to 19. Icons start 0.03 seconds apart for a staggered burst.
                        float upHeight = MOVE_UP_HEIGHT - 10f + Random.Range(0,20);
                        ShortcutExtensions.DOLocalMoveY(t, t.localPosition.y + upHeight, MOVE_UP_TIME);
                        ShortcutExtensions.DOScale(t, new Vector3(MOVE_UP_SCALE,MOVE_UP_SCALE,1f), MOVE_UP_TIME);
                        yield return new WaitForSeconds(0.03f);
                }
                
                yield return new WaitForSeconds(MOVE_UP_TIME + .3f);
                ShortcutExtensions46.DOFade(cg,0f,.3f);
        }
        #endregion

        #region Initialize Object
    public void InitEnemyBasicProperties()
        {
            // Stats are copied only when _enemy is assigned; otherwise the existing values remain.
            if (_enemy)
            {
                    HP = _enemy.HP;
                    STR = _enemy.STR;
                    DEF = _enemy.DEF;
                    SPEED = _enemy.SPEED;
                    CRI = _enemy.CRI;
                    CRIDmg = _enemy.CRIDmg;
                    DODGE = _enemy.DODGE;
                    DmgReduction =_enemy.DmgReduction;
                    DmgReflection = _enemy.DmgReflection;
                    GoldRate = _enemy.GoldRate;
                    MGDamage = _enemy.MGDamage;
                    MGRate = _enemy.MGRate;
                    MP = _enemy.MP;
                    HPRegenPerTurn =_enemy.HPRegenPerTurn;
                    ID = _enemy.ID;
                    Name = _enemy.Name;
            }
	    }
        #endregion
        
         #region int (s)

        /// <summary>
        /// Returns the parsed value, or 0 when s is null, empty or not a valid int.
        /// </summary>
        public int getInteger(string s)
        {
                int out_put = 0;
                int result;
                if (s != null && 
                    s != string.Empty &&
                        int.TryParse(s, out result))
                {       out_put = int.Parse(s); }
          return out_put;
        }
        #endregion
        
}
