/*
 * Sets up a second boss model that keeps its armature's own artwork. setupSlot binds eight named
 * slots, including both equip slots. initCharacterModel only scales the transform and starts the
 * looping idle animation, and changeRandomSuit does nothing.
 */
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMBoss2 : CharacterModel
{
    public const string FILE_ROOT = "Sprites/EnemyAnimImage/Boss1AnimImage/";

    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot       = _armatureComp.armature.GetSlot("head");
            _bodySlot       = _armatureComp.armature.GetSlot("body");
            _leftHandSlot   = _armatureComp.armature.GetSlot("leftHand");
            _rightHandSlot  = _armatureComp.armature.GetSlot("rightHand");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
            _leftFootSlot   = _armatureComp.armature.GetSlot("leftFoot");
            _rightFootSlot  = _armatureComp.armature.GetSlot("rightFoot");
        }
    }

    /// <summary>
    /// setupSlot is not called here, so the slot fields are filled only if other code calls it. The
    /// part ids are ignored.
    /// </summary>
    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        changeModelAnim(SDConstants.AnimName_IDLE, true);
    }

    public override void changeRandomSuit()
    {
    }
}
