/*
 * Dresses a monster shown at 0.75 of normal size with one numbered image picked by chapter level.
 * initCharacterModel applies the reduced scale and calls changeRandomSuit. That method rebinds the
 * head and body slots, plays idle, and picks a head index range from currentLevel modulo 100. It
 * loads that image onto the head slot and blanks the body slot. For bottom-aligned models it also
 * shifts the transform by an offset chosen for each group of five indices.
 */
using System.Security.Cryptography;
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMEnemy3 : CharacterModel
{
    public const string FILE_ROOT = "Sprites/EnemyAnimImage/MonsterAnimImage/";
    /// <summary>
    /// Extra factor applied to the X and Y scale and to the vertical offsets below.
    /// </summary>
    private float       scaleSize = 0.75f;
    
    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot       = _armatureComp.armature.GetSlot("head");
            _bodySlot       = _armatureComp.armature.GetSlot("body");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        // For scale 1, the X and Y scale become scaleRatio times 0.75.
        transform.localScale = new Vector3(scale * scaleRatio * scaleSize, scale * scaleRatio * scaleSize, 1.0f);
        changeRandomSuit();
    }

    //随机更换套装 重新设计 = =
    public override void changeRandomSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);

        var ChapterLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel % 100;
        // The ranges share endpoints and the first match wins: 70 uses 25 to 35, and 80 uses 0 to
        // 10. Levels below 50 match no branch and leave _headIndex as it was.
        if (ChapterLevel >= 50 && ChapterLevel <= 70)
        {
            _headIndex = SDDataManager.Rand(25, 35, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());     
        }else if (ChapterLevel >= 70 && ChapterLevel <= 80)
        {
            _headIndex = SDDataManager.Rand(0, 10, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());     
        }else if (ChapterLevel >= 80 && ChapterLevel <= 100)
        {
            _headIndex = SDDataManager.Rand(10, 25, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());     
        }
        
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "NewMonsterImage/newMonster" + (_headIndex + 1));
		replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
        _replaceBodyImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        if (isModelAlignBottom)
        {
            // Offsets are added to the current local position, with Y multiplied by scaleSize; for
            // index 12 the model moves up 78 * 0.75 = 58.5. Only indices 5 to 9 also shift X, by
            // -15.5.
            if (_headIndex >= 0 && _headIndex <= 4)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 40.115997f * scaleSize, 0);   
            }else if (_headIndex >= 5 && _headIndex <= 9)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(-15.5f, 43.100998f * scaleSize, 0); 
            }else if (_headIndex >= 10 && _headIndex <= 14)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 78 * scaleSize, 0);
            }else if (_headIndex >= 15 && _headIndex <= 19)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 69.149994f * scaleSize, 0);
            }else if (_headIndex >= 20 && _headIndex <= 24)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 64.2f * scaleSize, 0);
            }else if (_headIndex >= 25 && _headIndex <= 29)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 36 * scaleSize, 0);
            }else if (_headIndex >= 30 && _headIndex <= 34)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 36 * scaleSize, 0);
            }        
        }
    }
}
