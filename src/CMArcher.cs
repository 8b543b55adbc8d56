/*
 * Dresses a DragonBones archer armature with Resources sprites. initCharacterModel stores the part
 * indices and calls SetupSuit, which refreshes the slots, plays idle and swaps the head, body,
 * left and right images; the completion callback runs afterwards. changeRandomSuit reuses
 * SetupSuit without the callback.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class CMArcher : CharacterModel
{
	public const string FILE_ROOT = "Sprites/AnimationImage/ArcherAnimImage/";

	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot 			= _armatureComp.armature.GetSlot("head");
			_bodySlot 			= _armatureComp.armature.GetSlot("body");
			_leftWeaponSlot 	= _armatureComp.armature.GetSlot("leftEquip");
			_rightWeaponSlot 	= _armatureComp.armature.GetSlot("rightEquip");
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
		// Replaces whatever scale the base call set, with z fixed at 1.
		transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1);

		this._headIndex = headId;
		this._bodyIndex = bodyId;
		this._leftWeaponIndex = equip1Id;
		this._rightWeaponIndex = equip2Id;

		// SetupSuit reads the indices stored just above, so they must be set first.
		this.SetupSuit();

		callbackSuitSetupCompleted();
	}

	/// <summary>
	/// Random changes the suit.
	/// (used for debugging or model display)
	/// </summary>
	public override void changeRandomSuit()
	{
		// Each index lands in 1 to 5 because Random.Range(0, 100) returns 0 to 99; for example, 64
		// % 5 + 1 = 5.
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

		_replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/archer_head0" + this._headIndex);
		replaceSlotDisplay(_replaceHeadImg, _headSlot);

		// The body ignores _bodyIndex and comes from a shared body folder with no zero padding, so
		// 12 loads body/b12.
		int bdimg = SDDataManager.Rand(1, 31, linkedCharacterId, 0);
		_replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + bdimg);
		replaceSlotDisplay(_replaceBodyImg, _bodySlot);

		//Left Equip 
		_replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
		// Left equipment always shows the sprite from EMPTY_FILE_ROOT.
		replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);

		//Right Equip 
		if (_rightWeaponIndex > 500)
		{
			// Above 500 the right index names shared equipment. Otherwise it picks a bow, so 2
			// loads EquipImage/bow_02.
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		}
		else
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/bow_0" + _rightWeaponIndex);
		}
		replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
	}
}
