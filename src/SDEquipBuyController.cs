/*
 * Holds the scene references for an equipment purchase screen: page list, page and prefab parents,
 * a detail card for one item, and the current selection's id, level, type and owned count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDEquipBuyController : MonoBehaviour
{
    /// <summary>
    /// Holds the page controllers together with currentPageIndex and maxPageIndex.
    /// </summary>
    public List<SDPageController> pagesController;

    public SDConstants.EquipType _type;
    public Transform pagePrefab;
    public Transform pagesParent;
    public int currentPageIndex;
    public int maxPageIndex;
    public Image equipImg;
    public Text equipName;
    public Text equipHp;
    public Text equipAtk;
    public Text equipMp;
    public Text equipNumOwned;
    public Text equipPrice;
    public Text pageText;
    public int currEquipId;
    public int currEquipLv;
    public int currEquipType;
    public int ownedNum;

    // Start is called before the first frame update
    void Start()
    {
    }
}
