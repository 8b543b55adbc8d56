/*
 * Dresses a boss armature with randomly picked part sprites. setupSlot looks up seven named slots.
 * changeRandomSuit draws an index for each part from SDDataManager.Rand, loads the matching
 * numbered sprite under FILE_ROOT into the inherited image holders, and pushes each one onto its
 * slot with replaceSlotDisplay. initCharacterModel only scales the transform and runs that random
 * dress-up, so the part ids it receives are never read.
 */
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMBoss1 : CharacterModel
{
    public const string FILE_ROOT = "Sprites/EnemyAnimImage/Boss1AnimImage/";

    /// <summary>
    /// Slots are found by the armature's own names; with no armature component the slot fields keep
    /// whatever they held. No left weapon slot is looked up here.
    /// </summary>
    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot       = _armatureComp.armature.GetSlot("head");
            _bodySlot       = _armatureComp.armature.GetSlot("body");
            _leftHandSlot   = _armatureComp.armature.GetSlot("leftHand");
            _rightHandSlot  = _armatureComp.armature.GetSlot("rightHand");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
            _leftFootSlot   = _armatureComp.armature.GetSlot("leftFoot");
            _rightFootSlot  = _armatureComp.armature.GetSlot("rightFoot");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        // X and Y get scale times scaleRatio and Z stays 1, e.g. scale 2 with scaleRatio 0.5 gives
        // (1, 1, 1).
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        changeRandomSuit();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
    }

    //随机更换套装
    public override void changeRandomSuit()
    {
        // Slots are refreshed first so every replaceSlotDisplay call below targets the current
        // armature's slots.
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        
        // Each part gets its own Rand call with the same range, character id and dimension
        // arguments.
        _headIndex      = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _bodyIndex      = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _leftHandIndex  = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _rightHandIndex = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _rightWeaponIndex = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _leftFootIndex  = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        _rightFootIndex = SDDataManager.Rand(0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
        
        // The index is shifted by one and appended after a literal 0, so index 0 loads boss_head01
        // and index 2 loads boss_head03.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/boss_head0" + (_headIndex + 1));
		replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
        _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/boss_body0" + (_bodyIndex + 1));
		replaceSlotDisplay(_replaceBodyImg, _bodySlot);

		_replaceHandLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftHandImage/boss_lefthand0" + (_leftHandIndex + 1));
		replaceSlotDisplay(_replaceHandLeftImg, _leftHandSlot);

		_replaceHandRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightHandImage/boss_righthand0" + (_rightHandIndex + 1));
		replaceSlotDisplay(_replaceHandRightImg, _rightHandSlot);
        
        // The left equip holder gets the empty sprite but is not pushed onto any slot; only the
        // right equip slot receives a knife.
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/knife0" + (_rightWeaponIndex + 1));
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
        
        _replaceFootLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftFootImage/boss_leftfoot0" + (_leftFootIndex + 1));
		replaceSlotDisplay(_replaceFootLeftImg, _leftFootSlot);
        
        _replaceFootRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightFootImage/boss_rightfoot0" + (_rightFootIndex + 1));
		replaceSlotDisplay(_replaceFootRightImg, _rightFootSlot);
    }
}
