/*
 * Dresses a tramp character model on four slots: head, body and two equips. Sprites come from the
 * tramp folder, the shared body folder and the shared equip root. Caller ids from
 * initCharacterModel, or indices rolled by changeRandomSuit, are stored and then drawn by
 * SetupSuit. SetupSuit rebinds the slots, starts the idle animation and swaps each sprite in. The
 * left equip slot is always set from EMPTY_FILE_ROOT, so only the right one reflects its index.
 */
using UnityEngine;
using Stores;
using DG.Tweening;
using GUIAnimator;

public class CMTramp : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/TrampAnimImage/";

    #region Setup Slot
    public override void setupSlot()
    {
        // Slots are rebound only when an armature component is present; otherwise the old slot
        // references are reused.
        if (_armatureComp != null)
        {
            _headSlot = _armatureComp.armature.GetSlot("head");
            _bodySlot = _armatureComp.armature.GetSlot("body");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
        }
    }

   public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id,
                                           int equip1Id, int equip2Id, float scale)
    {
        base.initCharacterModel(headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
        this.transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1f);
        _headIndex = headId;
        _bodyIndex=  bodyId;
        _leftWeaponIndex = equip1Id;
        _rightWeaponIndex = equip2Id;
        // SetupSuit runs before the completion callback, so the callback fires once the sprites
        // are in place.
        SetupSuit();
        callbackSuitSetupCompleted();
    }
    #endregion

    #region Change To Random  Suit
    public override void changeRandomSuit()
    {
        // Each roll gives 1 to 5, because 0 to 99 modulo 5 is 0 to 4, plus 1.
        _headIndex = Random.Range(0, 100) % 5 +1; //1~5
        _bodyIndex = Random.Range(0, 100) % 5 +1;
        _leftWeaponIndex = Random.Range(0, 100) % 5 +1;
        _rightWeaponIndex = Random.Range(0, 100) % 5 +1;
        
        SetupSuit();
    }

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        // For example, head index 3 loads HeadImage/tramp_head03.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/tramp_head0" +_headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);
        // The body number comes from Rand with linkedCharacterId and selects the shared file b
        // plus that number; _bodyIndex is not read.
        int randomHeadId = SDDataManager.Rand(1,31,linkedCharacterId,0);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + randomHeadId);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        // Ids above 500 come from the shared equip root through getHandheldImageName. Others use
        // the stick files; for example, 4 gives EquipImage/sticks_04.
        if (_rightWeaponIndex > 500) //equip image from other file folder
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
        else
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sticks_0" + _rightWeaponIndex);
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
    #endregion
}
