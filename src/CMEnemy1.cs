/*
 * Dresses a two-slot monster, with a head and a body, according to the current chapter level.
 * initCharacterModel scales the transform and calls SetupSuit. SetupSuit rebinds the slots, plays
 * idle and takes currentLevel modulo 100 to choose a sprite folder and index range. Levels of 70
 * and up put one image from AllImage on the head slot and give the body the empty sprite; lower
 * levels pair separate head and body images.
 */
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMEnemy1 : CharacterModel
{
    public const string FILE_ROOT = "Sprites/EnemyAnimImage/MonsterAnimImage/";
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
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        SetupSuit();
    }

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        
        // Only the last two digits count: level 173 gives 73 and takes the first branch.
        var ChapterLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel % 100;
        if (ChapterLevel >= 70)
        {
            _headIndex      = SDDataManager.Rand(0, 10, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
            _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "AllImage/monster_head_" + (_headIndex + 1));
			
            replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
            // In this branch the body slot is given the empty sprite.
            _replaceBodyImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
            replaceSlotDisplay(_replaceBodyImg, _bodySlot);
            // Bottom-aligned models are moved 20 units up from their current local position.
            if (isModelAlignBottom)
            {
                transform.localPosition = this.transform.localPosition + new Vector3(0, 20, 0);
            }
        }
        else
        {
            // Levels 0 to 39 draw from 0 to 15, and levels 40 to 69 draw from 15 to 30. The body
            // call adds 1 to the dimension argument, so its draw uses different input from the
            // head's.
            if (ChapterLevel < 40)
            {
                _headIndex      = SDDataManager.Rand(0, 15, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
                _bodyIndex      = SDDataManager.Rand(0, 15, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);    
            }
            else
            {
                _headIndex      = SDDataManager.Rand(15, 30, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
                _bodyIndex      = SDDataManager.Rand(15, 30, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);
            }
            
            // The index plus one is appended without padding, e.g. index 4 loads monster_head_5.
            _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/monster_head_" + (_headIndex + 1));
            replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/monster_body_" + (_bodyIndex + 1));
            replaceSlotDisplay(_replaceBodyImg, _bodySlot);
        }
    }
}
