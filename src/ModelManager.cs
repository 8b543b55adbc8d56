/*
 * Holds the character model prefabs as Transform fields set in the inspector, on a persistent
 * singleton reached through PersistentSingleton<ModelManager>.Instance. It has no methods; callers
 * pick a field themselves.
 */
using UnityEngine;

/// <summary>
/// The character model prefabs, one per CharacterModelType, each in a normal and a
/// bottom-aligned version (CharacterModelController.checkModelExist).
/// </summary>
public class ModelManager : PersistentSingleton<ModelManager>
{
	/// <summary>
	/// Seventeen normal prefabs: the nine hero careers (preist as spelled), then three enemies, two
	/// enemy bosses and three final bosses.
	/// </summary>
	public Transform model_soldier;
	public Transform model_mage;
	public Transform model_preist;
	public Transform model_archer;
	public Transform model_paladin;
	public Transform model_thief;
	public Transform model_tramp;
	public Transform model_elf;
	public Transform model_angel;
	public Transform model_enemy_1;
	public Transform model_enemy_2;
	public Transform model_enemy_3;
	public Transform model_enemy_boss_1;
	public Transform model_enemy_boss_2;
	public Transform model_final_boss_1;
	public Transform model_final_boss_2;
	public Transform model_final_boss_3;

	/// <summary>
	/// The same seventeen kinds in the same order, each with a bottom prefix, so each normal field
	/// has a matching bottom field.
	/// </summary>
	public Transform model_bottom_soldier;
	public Transform model_bottom_mage;
	public Transform model_bottom_preist;
	public Transform model_bottom_archer;
	public Transform model_bottom_paladin;
	public Transform model_bottom_thief;
	public Transform model_bottom_tramp;
	public Transform model_bottom_elf;
	public Transform model_bottom_angel;
	public Transform model_bottom_enemy_1;
	public Transform model_bottom_enemy_2;
	public Transform model_bottom_enemy_3;
	public Transform model_bottom_enemy_boss_1;
	public Transform model_bottom_enemy_boss_2;
	public Transform model_bottom_final_boss_1;
	public Transform model_bottom_final_boss_2;
	public Transform model_bottom_final_boss_3;
}
