/*
 * Dresses an elf armature from ids supplied by the caller or drawn at random. initCharacterModel
 * stores the head, body and equip ids, runs SetupSuit, then fires callbackSuitSetupCompleted.
 * changeRandomSuit picks new ids and runs SetupSuit without that callback. SetupSuit rebinds the
 * slots, plays idle, then loads head, body and weapon sprites into the shared image holders and
 * replaces each slot's display.
 */
using System;
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMElf : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/ElfAnimImage/";

    /// <summary>
    /// Extra staff slot with no base-class field; SetupSuit blanks it together with the left equip
    /// slot.
    /// </summary>
    public Slot _angelStaff;

    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot   = _armatureComp.armature.GetSlot("angel_head01");
            _bodySlot   = _armatureComp.armature.GetSlot("angel_body01");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
            
            _angelStaff = _armatureComp.armature.GetSlot("angle_staff_01");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        // Base setup runs first. The indices must be stored before SetupSuit because it reads them
        // to build sprite paths. The hand and foot ids are not read.
        base.initCharacterModel(headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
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
        // Random.Range with int bounds returns 0 to 99, so each index lands in 1 to 5; a roll of
        // 73 gives 73 % 5 + 1 = 4.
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

        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/elf_head0" + _headIndex);
		replaceSlotDisplay(_replaceHeadImg, _headSlot);
        
        // The body sprite comes from this local Rand pick rather than from _bodyIndex.
        int bodyIndex = SDDataManager.Rand(1, 10, linkedCharacterId, 0);
        
        // Pads single digits to two: 7 loads elf_body07, while 10 loads elf_body10.
        if (bodyIndex < 10)
        {
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/elf_body0" + bodyIndex);    
        }
        else
        {
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/elf_body" + bodyIndex);
        }
        
		replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        replaceSlotDisplay(_replaceEquipLeftImg, _angelStaff);
        
        // Ids above 500 are resolved through getHandheldImageName under EQUIP_FILE_ROOT; smaller
        // ids load this class's wands, e.g. 3 loads magic_wand_03.
        if (_rightWeaponIndex > 500)
        {
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));    
        }
        else
        {
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/magic_wand_0" + _rightWeaponIndex);    
        }
        
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
}
