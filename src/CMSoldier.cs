/*
 * Dresses a skeletal character model with soldier sprites on four slots: head, body and two
 * equips. initCharacterModel uses the part ids the caller passes in, while changeRandomSuit rolls
 * its own. Both paths end in SetupSuit, which rebinds the slots, starts the idle animation, then
 * loads each sprite from Resources and swaps it into its slot.
 */
using UnityEngine;
using Stores;
using DG.Tweening;
using GUIAnimator;

public class CMSoldier : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/SoldierAnimImage/";

    #region Setup Slot
    public override void setupSlot()
    {
        // Without an armature component the slot fields keep whatever they held before, and
        // SetupSuit still passes them on to replaceSlotDisplay.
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
        // SetupSuit finishes before the completion callback, so the callback runs only after every
        // slot has its new sprite.
        SetupSuit();
        callbackSuitSetupCompleted();
    }
    #endregion

    #region Change To Random  Suit
    public override void changeRandomSuit()
    {
        // Random.Range(0, 100) on ints yields 0 to 99, so % 5 gives 0 to 4 and +1 gives 1 to 5.
        // These match the file names that follow the literal 0; for example, 3 loads
        // warrior_head03.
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
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/warrior_head0" +_headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);
        // The body sprite number comes from this Rand call with linkedCharacterId, not from
        // _bodyIndex, which is stored but not read here.
        int randomHeadId = SDDataManager.Rand(1,31,linkedCharacterId,0);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + randomHeadId);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0" + _leftWeaponIndex);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        // Ids above 500 are resolved through getHandheldImageName under the shared equip root.
        // Smaller ids use the soldier sword files; for example, 2 gives EquipImage/sword02.
        if (_rightWeaponIndex > 500) //equip image from other file folder
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
        else
            _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sword0" + _rightWeaponIndex);
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
    #endregion
}
