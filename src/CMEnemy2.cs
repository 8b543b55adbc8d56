/*
 * Dresses a large monster with five randomly chosen parts. initCharacterModel only scales the
 * transform and calls changeRandomSuit. changeRandomSuit rebinds the slots, plays idle and draws
 * each part index from SDDataManager.Rand with the same range and arguments. It then loads head,
 * body, both hands and a sword under FILE_ROOT onto their slots.
 */
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMEnemy2 : CharacterModel
{
    public const string FILE_ROOT = "Sprites/EnemyAnimImage/BigMonsterAnimImage/";
    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot       = _armatureComp.armature.GetSlot("head");
            _bodySlot       = _armatureComp.armature.GetSlot("body");
            _leftHandSlot   = _armatureComp.armature.GetSlot("leftHand");
            _rightHandSlot  = _armatureComp.armature.GetSlot("rightHand");
            // The right weapon field is bound to the armature's slot named leftEquip, and the
            // sword below is placed through this field.
            _rightWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        // X and Y get scale times scaleRatio and Z stays 1. The part ids passed in are not read.
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        changeRandomSuit();
    }

    //随机更换套装
    public override void changeRandomSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);

        _headIndex      = SDDataManager.Rand(0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _bodyIndex      = SDDataManager.Rand(0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _leftHandIndex  = SDDataManager.Rand(0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _rightHandIndex = SDDataManager.Rand(0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _leftWeaponIndex = SDDataManager.Rand(0,5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _rightWeaponIndex = SDDataManager.Rand(0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        
        // The index plus one follows a literal 0, so index 0 loads monster_head01 and index 4
        // loads monster_head05.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/monster_head0" + (_headIndex + 1));
        replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
        _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/monster_body0" + (_bodyIndex + 1));
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

		_replaceHandLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftHandImage/monster_lefthand0" + (_leftHandIndex + 1));
		replaceSlotDisplay(_replaceHandLeftImg, _leftHandSlot);

		_replaceHandRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightHandImage/monster_righthand0" + (_rightHandIndex + 1));
		replaceSlotDisplay(_replaceHandRightImg, _rightHandSlot);
        
        // The sword sprite goes onto _rightWeaponSlot, which setupSlot tied to the leftEquip slot.
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sword0" + (_rightWeaponIndex + 1));
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
}
