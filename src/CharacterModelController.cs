/*
 * Shows one character at a time by choosing among up to seventeen CharacterModel children, one per
 * model type. Both init methods resolve a model type and part indices, then run the same sequence.
 * checkModelExist instantiates the matching prefab if its field is empty, setModelActiveByIndex
 * hides the others, and setCurrentCharacterModel points _currentCharacterModel at it. Link ids and
 * alignment are then copied, the model's own initCharacterModel applies the parts, and finally its
 * facing is set. Hero paths derive everything from an id, while the enemy path reads rows from an
 * animation CSV.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterModelController : MonoBehaviour
{
	public SDConstants.CharacterModelType _type;

	/// <summary>
	/// One field per model type. Each may be assigned in the Unity inspector or filled lazily by
	/// checkModelExist, and setModelActiveByIndex skips a null field.
	/// </summary>
	public CharacterModel characterModel1;
	public CharacterModel characterModel2;
	public CharacterModel characterModel3;
	public CharacterModel characterModel4;
	public CharacterModel characterModel5;
	public CharacterModel characterModel6;
	public CharacterModel characterModel7;
	public CharacterModel characterModel8;
	public CharacterModel characterModel9;
	public CharacterModel characterModel10;
	public CharacterModel characterModel11;
	public CharacterModel characterModel12;
	public CharacterModel characterModel13;
	public CharacterModel characterModel14;
	public CharacterModel characterModel15;
	public CharacterModel characterModel16;
	public CharacterModel characterModel17;

	/// <summary>
	/// The model picked by the last setCurrentCharacterModel call; the init methods configure the
	/// character through this field.
	/// </summary>
	public CharacterModel _currentCharacterModel;

	/// <summary>
	/// Selects the bottom-aligned prefab variants when a model is first created, and is copied onto
	/// the model before its init.
	/// </summary>
	public bool isModelAlignBottom = false;

	void Start()
	{
	}

	/// <summary>
	/// Create Character model string.
	/// </summary>
	/// <param name="hashcode">Hashcode.</param>
	public void initCharacterModel(int hashcode, SDConstants.CharacterAnimType animType, float scale = 1f)
	{
		// For heroes the argument is a hashcode that is converted to a hero id. For enemies it is
		// already the id matched against the CSV rows.
		int id = hashcode;
		if (animType != SDConstants.CharacterAnimType.Enemy)
		{
			// The hero id decides the model type below, so the hashcode is translated first.
			id = SDDataManager.Instance.getHeroIdByHashCode(hashcode);

			// Integer division takes the model type from the id's hundred-thousands part and
			// above. For example, id 400012 gives 4, which is cast to the enum.
			SDConstants.CharacterModelType modelType = (SDConstants.CharacterModelType)(id / 100000);

			// Head, body and both equipment indices come from SDDataManager.Rand called with the
			// id and a per-part argument; hand and foot parts are always 0 on this path.
			int _currentHead = SDDataManager.Rand(1, 6, id, 5);
			int _currentBody = SDDataManager.Rand(1, 6, id, 6);
			int _currentHand01 = 0;
			int _currentHand02 = 0;
			int _currentFoot01 = 0;
			int _currentFoot02 = 0;
			int _currentEquip01 = SDDataManager.Rand(1, 6, id, 8);;
			int _currentEquip02 = SDDataManager.Rand(1, 6, id, 9);;

			if (animType != SDConstants.CharacterAnimType.Enemy)
			{
				// A nonzero equipment id from the hero's master-hand data replaces the random
				// right-hand index. In the angel and archer models, values above 500 then load
				// shared equipment art.
				var equipData = SDDataManager.Instance.GetHeroEquipMasterHand(hashcode);
				if (equipData != null && equipData.equipId != 0)
				{
					_currentEquip02 = equipData.equipId;
				}
			}

			// Order matters here. The prefab must exist before activation, since
			// setModelActiveByIndex skips null fields, and setCurrentCharacterModel writes
			// modelType through the field it picks.
			checkModelExist(modelType);
			setModelActiveByIndex((int)modelType);
			setCurrentCharacterModel(modelType);
			// The link ids are set before init because the model's SetupSuit reads
			// linkedCharacterId to pick the body sprite.
			_currentCharacterModel.linkedCharacterId = id;
			_currentCharacterModel.linkedCharacterHashcode = hashcode;
			_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
			// Hand and foot ids are passed as zero; the angel and archer models forward them only
			// to the base init.
			_currentCharacterModel.initCharacterModel(_currentHead, _currentBody, _currentHand01, _currentHand02, _currentFoot01, _currentFoot02, _currentEquip01, _currentEquip02, scale);
			_currentCharacterModel.setFaceDir(true);
		}
		else
		{
			// Every row whose id column parses to the requested id configures the model. With
			// duplicate rows the last match wins, and with no match the previously active model is
			// left as it was.
			List<Dictionary<string, string>> dictList = SDDataManager.Instance.ReadAnimFromCSV(getFileNameByAnimType(animType));
			for (int i = 0; i < dictList.Count; i++)
			{
				Dictionary<string, string> dict = dictList[i];
				// Indexing a column name that is missing from the row throws KeyNotFoundException.
				if (getInteger(dict["id"]) == id)
				{
					// getInteger turns a blank or unparsable cell into 0, so such a row yields
					// model type 0 and zero part indices.
					SDConstants.CharacterModelType modelType = (SDConstants.CharacterModelType)getInteger(dict["modelType"]);

					int _currentHead = getInteger(dict["head"]);
					int _currentBody = getInteger(dict["body"]);
					int _currentHand01 = 0;
					int _currentHand02 = 0;
					int _currentFoot01 = 0;
					int _currentFoot02 = 0;
					// These columns supply the equipment indices, which become the model's left
					// and right weapon indices.
					int _currentEquip01 = getInteger(dict["defalutEquip1"]);
					int _currentEquip02 = getInteger(dict["defalutEquip2"]);

					if (animType != SDConstants.CharacterAnimType.Enemy)
					{
						var equipData = SDDataManager.Instance.GetHeroEquipMasterHand(hashcode);
						if (equipData != null && equipData.equipId != 0)
						{
							_currentEquip02 = equipData.equipId;
						}
					}

					// Uses the same creation, activation and selection order as the hero branch.
					checkModelExist(modelType);
					setModelActiveByIndex((int)modelType);
					setCurrentCharacterModel(modelType);
					_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
					_currentCharacterModel.initCharacterModel(_currentHead, _currentBody, _currentHand01, _currentHand02, _currentFoot01, _currentFoot02, _currentEquip01, _currentEquip02, scale);
					_currentCharacterModel.setFaceDir(true);
				}
			}
		}
	}

	/// <summary>
	/// Builds a model straight from a character id rather than a hashcode. No equipped item
	/// overrides the right hand, and the caller chooses the facing.
	/// </summary>
	public void initCharacterModelById(int id, SDConstants.CharacterAnimType animType, float scale = 1f, bool isFacingRight = true)
	{
		// Only whether animType is Enemy matters here. The CSV branch is reached solely with
		// Enemy, so it always reads enemyAnim.
		if (animType != SDConstants.CharacterAnimType.Enemy)
		{
			// Same id-to-type rule as initCharacterModel; for example, 250007 / 100000 = 2.
			SDConstants.CharacterModelType modelType = (SDConstants.CharacterModelType)(id / 100000);

			int _currentHead = SDDataManager.Rand(1, 6, id, 5);
			int _currentBody = SDDataManager.Rand(1, 6, id, 5);
			int _currentHand01 = 0;
			int _currentHand02 = 0;
			int _currentFoot01 = 0;
			int _currentFoot02 = 0;
			int _currentEquip01 = SDDataManager.Rand(1, 6, id, 8);
			int _currentEquip02 = SDDataManager.Rand(1, 6, id, 9);

			checkModelExist(modelType);
			setModelActiveByIndex((int)modelType);
			setCurrentCharacterModel(modelType);
			_currentCharacterModel.linkedCharacterId = id;
			// The hashcode is set to 0 because this path has none, which overwrites any value left
			// on a reused model by an earlier hashcode init.
			_currentCharacterModel.linkedCharacterHashcode = 0;
			_currentCharacterModel.initCharacterModel(_currentHead, _currentBody, _currentHand01, _currentHand02, _currentFoot01, _currentFoot02, _currentEquip01, _currentEquip02, scale);
			_currentCharacterModel.setFaceDir(isFacingRight);
		}
		else
		{
			List<Dictionary<string, string>> dictList = SDDataManager.Instance.ReadAnimFromCSV(getFileNameByAnimType(animType));
			for (int i = 0; i < dictList.Count; i++)
			{
				Dictionary<string, string> dict = dictList[i];
				if (getInteger(dict["id"]) == id)
				{
					SDConstants.CharacterModelType modelType = (SDConstants.CharacterModelType)getInteger(dict["modelType"]);

					int _currentHead = getInteger(dict["head"]);
					int _currentBody = getInteger(dict["body"]);
					int _currentHand01 = 0;
					int _currentHand02 = 0;
					int _currentFoot01 = 0;
					int _currentFoot02 = 0;
					int _currentEquip01 = getInteger(dict["defalutEquip1"]);
					int _currentEquip02 = getInteger(dict["defalutEquip2"]);

					checkModelExist(modelType);
					setModelActiveByIndex((int)modelType);
					setCurrentCharacterModel(modelType);
					_currentCharacterModel.linkedCharacterId = id;
					_currentCharacterModel.linkedCharacterHashcode = 0;
					_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
					_currentCharacterModel.initCharacterModel(_currentHead, _currentBody, _currentHand01, _currentHand02, _currentFoot01, _currentFoot02, _currentEquip01, _currentEquip02, scale);
					_currentCharacterModel.setFaceDir(isFacingRight);
				}
			}
		}
	}

	/// <summary>
	/// Change model by Modeltype.
	/// </summary>
	/// <param name="index">Index, based on the enum CharacterModelType</param>
	public void setModelActiveByIndex(int index)
	{
		// Each assigned model is switched on exactly when its enum value equals index, and off
		// otherwise; null fields are left alone.
		if (characterModel1 != null)
		{
			characterModel1.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType1);
		}
		if (characterModel2 != null)
		{
			characterModel2.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType2);
		}
		if (characterModel3 != null)
		{
			characterModel3.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType3);
		}
		if (characterModel4 != null)
		{
			characterModel4.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType4);
		}
		if (characterModel5 != null)
		{
			characterModel5.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType5);
		}
		if (characterModel6 != null)
		{
			characterModel6.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType6);
		}
		if (characterModel7 != null)
		{
			characterModel7.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType7);
		}
		if (characterModel8 != null)
		{
			characterModel8.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType8);
		}
		if (characterModel9 != null)
		{
			characterModel9.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType9);
		}
		if (characterModel10 != null)
		{
			characterModel10.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType10);
		}
		if (characterModel11 != null)
		{
			characterModel11.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType11);
		}
		if (characterModel12 != null)
		{
			characterModel12.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType12);
		}
		if (characterModel13 != null)
		{
			characterModel13.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType13);
		}
		if (characterModel14 != null)
		{
			characterModel14.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType14);
		}
		if (characterModel15 != null)
		{
			characterModel15.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType15);
		}
		if (characterModel16 != null)
		{
			characterModel16.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType16);
		}
		if (characterModel17 != null)
		{
			characterModel17.gameObject.SetActive(index == (int)SDConstants.CharacterModelType.CharacterModelType17);
		}
	}

	/// <summary>
	/// Hides the models without choosing a new current one, so _currentCharacterModel still refers
	/// to the last model.
	/// </summary>
	public void setEmptyCharacterModel()
	{
		// Passing -1 turns off each assigned model whose type value is not -1.
		setModelActiveByIndex(-1);
	}

	public void setCurrentCharacterModel(SDConstants.CharacterModelType modelType)
	{
		// If no branch matches, _currentCharacterModel keeps its previous reference. If the
		// matching field is null, writing modelType below throws, which is why callers run
		// checkModelExist first.
		if (modelType == SDConstants.CharacterModelType.CharacterModelType1)
		{
			_currentCharacterModel = characterModel1;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType2)
		{
			_currentCharacterModel = characterModel2;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType3)
		{
			_currentCharacterModel = characterModel3;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType4)
		{
			_currentCharacterModel = characterModel4;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType5)
		{
			_currentCharacterModel = characterModel5;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType6)
		{
			_currentCharacterModel = characterModel6;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType7)
		{
			_currentCharacterModel = characterModel7;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType8)
		{
			_currentCharacterModel = characterModel8;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType9)
		{
			_currentCharacterModel = characterModel9;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType10)
		{
			_currentCharacterModel = characterModel10;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType11)
		{
			_currentCharacterModel = characterModel11;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType12)
		{
			_currentCharacterModel = characterModel12;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType13)
		{
			_currentCharacterModel = characterModel13;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType14)
		{
			_currentCharacterModel = characterModel14;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType15)
		{
			_currentCharacterModel = characterModel15;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType16)
		{
			_currentCharacterModel = characterModel16;
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType17)
		{
			_currentCharacterModel = characterModel17;
		}
		// Stamps the chosen type onto the model; after an unmatched type this overwrites the
		// previous model's type.
		_currentCharacterModel.modelType = modelType;
	}

	/// <summary>
	/// Names the CSV that ReadAnimFromCSV loads for a given anim type.
	/// </summary>
	public string getFileNameByAnimType(SDConstants.CharacterAnimType animType)
	{
		// Types without a branch return an empty string, and the nine non-enemy types listed map
		// in order to knightAnim0 through knightAnim8.
		string fileName = string.Empty;
		if (animType == SDConstants.CharacterAnimType.Knight)
		{
			fileName = "knightAnim0";
		}
		else if (animType == SDConstants.CharacterAnimType.Mage)
		{
			fileName = "knightAnim1";
		}
		else if (animType == SDConstants.CharacterAnimType.Priest)
		{
			fileName = "knightAnim2";
		}
		else if (animType == SDConstants.CharacterAnimType.Archer)
		{
			fileName = "knightAnim3";
		}
		else if (animType == SDConstants.CharacterAnimType.Paladin)
		{
			fileName = "knightAnim4";
		}
		else if (animType == SDConstants.CharacterAnimType.Thief)
		{
			fileName = "knightAnim5";
		}
		else if (animType == SDConstants.CharacterAnimType.Tramp)
		{
			fileName = "knightAnim6";
		}
		else if (animType == SDConstants.CharacterAnimType.Elf)
		{
			fileName = "knightAnim7";
		}
		else if (animType == SDConstants.CharacterAnimType.Angel)
		{
			fileName = "knightAnim8";
		}
		else if (animType == SDConstants.CharacterAnimType.Enemy)
		{
			fileName = "enemyAnim";
		}

		return fileName;
	}

	public int getInteger(string s)
	{
		int i = 0;
		// Null, empty and unparsable strings give 0; for example, "42" returns 42 and "4x" returns
		// 0.
		if (s != null && s != string.Empty)
		{
			int result = 0;
			if (int.TryParse(s, out result))
			{
				// TryParse has already validated s, so this Parse returns the same value as
				// result.
				i = int.Parse(s);
			}
		}
		return i;
	}

	/// <summary>
	/// Lazily instantiates the prefab for a model type, so only the types actually shown are
	/// created.
	/// </summary>
	public void checkModelExist(SDConstants.CharacterModelType modelType)
	{
		Transform t;
		// A model is created only when its field is null, so an existing instance is reused and a
		// later change to isModelAlignBottom does not swap its prefab. Types outside the seventeen
		// cases do nothing.
		switch (modelType)
		{
			case SDConstants.CharacterModelType.CharacterModelType1:
				if (characterModel1 == null)
				{
					if (!isModelAlignBottom)
					{
						// Prefabs come from the ModelManager singleton, and the bottom variant is
						// used when isModelAlignBottom is set.
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_soldier);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_soldier);
					}
					characterModel1 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType2:
				if (characterModel2 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_mage);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_mage);
					}
					characterModel2 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType3:
				if (characterModel3 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_preist);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_preist);
					}
					characterModel3 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType4:
				if (characterModel4 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_archer);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_archer);
					}
					characterModel4 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType5:
				if (characterModel5 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_paladin);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_paladin);
					}
					characterModel5 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType6:
				if (characterModel6 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_thief);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_thief);
					}
					characterModel6 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType7:
				if (characterModel7 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_tramp);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_tramp);
					}
					characterModel7 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType8:
				if (characterModel8 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_elf);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_elf);
					}
					characterModel8 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType9:
				if (characterModel9 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_angel);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_angel);
					}
					characterModel9 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType10:
				if (characterModel10 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_1);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_1);
					}
					characterModel10 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType11:
				if (characterModel11 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_2);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_2);
					}
					characterModel11 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType12:
				if (characterModel12 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_3);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_3);
					}
					characterModel12 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType13:
				if (characterModel13 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_boss_1);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_boss_1);
					}
					characterModel13 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType14:
				if (characterModel14 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_boss_2);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_boss_2);
					}
					characterModel14 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType15:
				if (characterModel15 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_1);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_1);
					}
					characterModel15 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType16:
				if (characterModel16 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_2);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_2);
					}
					characterModel16 = initCharacterModelPrefab(t);
				}
				break;
			case SDConstants.CharacterModelType.CharacterModelType17:
				if (characterModel17 == null)
				{
					if (!isModelAlignBottom)
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_3);
					}
					else
					{
						t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_3);
					}
					characterModel17 = initCharacterModelPrefab(t);
				}
				break;
		}
	}

	public CharacterModel initCharacterModelPrefab(Transform t)
	{
		// Setting parent keeps the world transform, so local scale and position are reset to sit
		// the model at the controller's origin; the model's own init later rescales it.
		t.parent = transform;
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;
		// Returns null if the prefab has no CharacterModel component, which leaves the field null,
		// so the next checkModelExist call instantiates another copy.
		return t.GetComponent<CharacterModel>();
	}
}
