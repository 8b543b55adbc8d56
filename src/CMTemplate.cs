/*
 * Builds a fully randomized character model from the soldier image folders, covering eight slots:
 * head, body, both hands, both equips and both feet. Initialization only applies the scale and
 * then calls changeRandomSuit. The ids passed to initCharacterModel are not used, and neither the
 * base initializer nor the completion callback is called here. changeRandomSuit binds the slots,
 * starts the idle animation, rolls every part index, and loads and assigns all eight sprites in
 * one pass.
 */
using UnityEngine;
using Stores;
using DG.Tweening;
using GUIAnimator;

public class CMTemplate : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/SoldierAnimImage/";

    #region Setup Slot
    public override void setupSlot()
    {
        // Slot lookups happen only when an armature component exists; otherwise the eight slot
        // fields keep their prior values.
        if (_armatureComp != null)
        {
            _headSlot = _armatureComp.armature.GetSlot("head");
            _bodySlot = _armatureComp.armature.GetSlot("body");
            _leftHandSlot = _armatureComp.armature.GetSlot("leftHand");
            _rightHandSlot = _armatureComp.armature.GetSlot("rightHand");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
            _leftFootSlot = _armatureComp.armature.GetSlot("leftFoot");
            _rightFootSlot = _armatureComp.armature.GetSlot("rightFoot");
        }
    }

   public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id,
                                           int equip1Id, int equip2Id, float scale)
    {
        this.transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1f);
        changeRandomSuit();
    }
    #endregion

    #region Change To Random  Suit
    public override void changeRandomSuit()
    {
        // Slots are bound first because every replaceSlotDisplay call below reads them.
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
        // Indices here run from 0 to 4 (0 to 99 modulo 5), and each path adds 1, so the loaded
        // file names end in 01 to 05. For example, a head index of 4 loads warrior_head05.
        _headIndex = Random.Range(0, 100) % 5; //0~4
        _bodyIndex = Random.Range(0, 100) % 5;
        _leftHandIndex = Random.Range(0, 100) % 5;
        _rightHandIndex = Random.Range(0, 100) % 5; //0~4
        _leftWeaponIndex = Random.Range(0, 100) % 5;
        _rightWeaponIndex = Random.Range(0, 100) % 5;
        _leftFootIndex = Random.Range(0, 100) % 5; //0~4
        _rightFootIndex = Random.Range(0, 100) % 5;
        // Each sprite is assigned to its image before replaceSlotDisplay is called with that
        // image. Every part below repeats this load-then-replace order.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/warrior_head0" +(_headIndex+1));
        replaceSlotDisplay(_replaceHeadImg, _headSlot);
        _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/warrior_body0" + (_bodyIndex+1));
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);
        _replaceHandLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftHandImage/lefthand0" + (_leftHandIndex+1));
        replaceSlotDisplay(_replaceHandLeftImg, _leftHandSlot);
        _replaceHandRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightHandImage/righthand0" + (_rightHandIndex+1));
        replaceSlotDisplay(_replaceHandRightImg, _rightHandSlot);
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0" + (_leftWeaponIndex+1));
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sword0" + (_rightWeaponIndex+1));
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
        _replaceFootLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftFootImage/leftfoot0" + (_leftFootIndex+1));
        replaceSlotDisplay(_replaceFootLeftImg, _leftFootSlot);
        _replaceFootRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightFootImage/rightfoot0" + (_rightFootIndex+1));
        replaceSlotDisplay(_replaceFootRightImg, _rightFootSlot);
    }
    #endregion
}
