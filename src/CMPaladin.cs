/*
 * Dresses a paladin armature with a head, a shared body sprite, a shield on the left, and a hammer
 * or a getHandheldImageName item on the right. initCharacterModel stores the caller's ids, runs
 * SetupSuit, then fires callbackSuitSetupCompleted. changeRandomSuit draws random ids and runs
 * SetupSuit alone.
 */
using System;
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMPaladin : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/PaladinAnimImage/";

	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot       = _armatureComp.armature.GetSlot("head");
			_bodySlot       = _armatureComp.armature.GetSlot("body");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
        }
	}
    
	public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
	    // Indices must be set before SetupSuit, which reads them. The hand and foot ids are not
	    // read here.
	    base.initCharacterModel(headId, bodyId, hand1Id, hand2Id,foot1Id,foot2Id,equip1Id,equip2Id,scale);
		transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
	    _headIndex = headId;
        _bodyIndex = bodyId;
        _leftWeaponIndex = equip1Id;
        _rightWeaponIndex = equip2Id;
        SetupSuit();
        callbackSuitSetupCompleted();
	}
    
	//随机更换套装
	public override void changeRandomSuit()
	{
        // Each index is Random.Range(0,100) % 5 + 1, so it falls in 1 to 5; a roll of 99 gives 5.
        _headIndex      = UnityEngine.Random.Range(0,100) % 5 + 1;
        _bodyIndex      = UnityEngine.Random.Range(0,100) % 5 + 1;
        _leftWeaponIndex = UnityEngine.Random.Range(0,100) % 5 + 1;
        _rightWeaponIndex = UnityEngine.Random.Range(0,100) % 5 + 1;
        SetupSuit();
	}

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/paladin_head0" + _headIndex);
		replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
        // The body comes from this Rand pick in the shared body folder, not from _bodyIndex.
        var bodyIndex = SDDataManager.Rand(1,31,linkedCharacterId,0);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + bodyIndex);
		replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        // The shield has no branch for ids above 500, so the id is always appended as given;
        // equip1Id 2 loads shield02.
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0"  + _leftWeaponIndex);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        
        // Above 500, the right weapon resolves through getHandheldImageName under EQUIP_FILE_ROOT;
        // otherwise, e.g., 4 loads hammer04.
        if (_rightWeaponIndex > 500)
        {
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));    
        }
        else
        {
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/hammer0" + _rightWeaponIndex);    
        }
        
        
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
}
