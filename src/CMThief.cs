/*
 * Dresses a character model with vampire-folder sprites on four slots: head, body and two equips.
 * Both initCharacterModel, with caller ids, and changeRandomSuit, with rolled ids from 1 to 5,
 * store the indices and hand off to SetupSuit. SetupSuit rebinds the slots, starts the idle
 * animation and swaps the sprites in. The two equip slots are always filled from EMPTY_FILE_ROOT,
 * so the stored weapon indices do not change what is shown.
 */
using UnityEngine;
using Stores;
using DG.Tweening;
using GUIAnimator;

public class CMThief : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/VampireAnimImage/";

    #region Setup Slot
    public override void setupSlot()
    {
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
        // SetupSuit completes first, so the completion callback runs after the sprites are placed.
        SetupSuit();
        callbackSuitSetupCompleted();
    }
    #endregion

    #region Change To Random  Suit
    public override void changeRandomSuit()
    {
        // Rolls give 1 to 5: 0 to 99 modulo 5 is 0 to 4, plus 1.
        _headIndex = Random.Range(0, 100) % 5 +1; //1~5
        _bodyIndex = Random.Range(0, 100) % 5+1;
        _leftWeaponIndex = Random.Range(0, 100) % 5 +1;
        _rightWeaponIndex = Random.Range(0, 100) % 5 +1;
        SetupSuit();
    }

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        // The head file name is the literal prefix plus 0 and the head index; for example, index 2
        // loads HeadImage/vampire_hand02.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/vampire_hand0" +_headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);
        // The body number comes from this Rand call with linkedCharacterId, not from _bodyIndex.
        int randomBodyId = SDDataManager.Rand(1,11,linkedCharacterId,0);
        
        // File names have two digits. Values below 10 get a leading 0, so 9 gives vampire_body09,
        // while 10 is used as is and gives vampire_body10.
        if(randomBodyId<10)
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/vampire_body0" + randomBodyId);
        else
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/vampire_body" + randomBodyId);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }
    #endregion
}
