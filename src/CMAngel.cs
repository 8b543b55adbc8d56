/*
 * Fills the slots of a DragonBones angel armature with sprites loaded from Resources.
 * initCharacterModel stores the part indices and calls SetupSuit. SetupSuit re-reads the slots,
 * starts the idle animation and swaps the head, body, left and right equipment images in turn, and
 * then the completion callback fires. changeRandomSuit goes through SetupSuit without the
 * callback.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class CMAngel : CharacterModel
{
	public const string FILE_ROOT = "Sprites/AnimationImage/AngelAnimImage/";

	/// <summary>
	/// Extra armature slot assigned in setupSlot; it receives the same sprite as the left equipment
	/// slot.
	/// </summary>
	public Slot _angelStaff;

	public override void setupSlot()
	{
		// Without an armature component, the slot fields keep whatever they held before.
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot("angel_head01");
			_bodySlot = _armatureComp.armature.GetSlot("angel_body01");
			_leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
			_rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
			_angelStaff = _armatureComp.armature.GetSlot("angle_staff_01");
		}
	}

	/// <summary> 
	/// initialize all the slot index and display
	/// HeadSlot
	/// BodySlot
	/// LeftHandSlot
	/// RightHandSlot
	/// Equip1Slot
	/// Equip2Slot
	/// </summary>
	public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		base.initCharacterModel(headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
		// Replaces any scale the base call set, and z stays 1. For example, scale 1.5 with
		// scaleRatio 0.5 gives 0.75 on x and y.
		transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1);

		this._headIndex = headId;
		this._bodyIndex = bodyId;
		this._leftWeaponIndex = equip1Id;
		this._rightWeaponIndex = equip2Id;

		// The indices must be stored first because SetupSuit reads them; the hand and foot ids
		// reach only the base call.
		this.SetupSuit();

		callbackSuitSetupCompleted();
	}

	/// <summary>
	/// Random changes the suit.
	/// (used for debugging or model display)
	/// </summary>
	public override void changeRandomSuit()
	{
		// Random.Range with int bounds excludes 100, so each index lands in 1 to 5; for example,
		// 37 % 5 + 1 = 3.
		this._headIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
		this._bodyIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
		this._leftWeaponIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
		this._rightWeaponIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
		this.SetupSuit();
	}

	/// <summary>
	/// init/update all the equipment 's display.
	/// </summary>
	public override void SetupSuit()
	{
		setupSlot();
		changeModelAnim(SDConstants.AnimName_IDLE, true);

		_replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/angel_head0" + this._headIndex);
		replaceSlotDisplay(_replaceHeadImg, _headSlot);

		// The body sprite is derived from linkedCharacterId, not _bodyIndex. Values under 10 are
		// zero-padded, so 7 loads angel_body07 and 10 loads angel_body10.
		int bdimg = SDDataManager.Rand(1, 11, linkedCharacterId, 0);
		if (bdimg < 10)
		{
			_replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/angel_body0" + bdimg);
		}
		else
		{
			_replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/angel_body" + bdimg);
		}
		replaceSlotDisplay(_replaceBodyImg, _bodySlot);

		//Left Equip 
		_replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
		replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
		replaceSlotDisplay(_replaceEquipLeftImg, _angelStaff);

		//Right Equip 
		if (_rightWeaponIndex > 500)
		{
			// Right-hand indices above 500 resolve through getHandheldImageName under
			// EQUIP_FILE_ROOT.
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		}
		else
		{
			// Indices up to 500 pick an angel staff; for example, 3 loads
			// EquipImage/angle_staff_03.
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/angle_staff_0" + _rightWeaponIndex);
		}
		replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
	}
}
