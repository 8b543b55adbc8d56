// The character models: the persistent ModelManager and its model prefabs, one per CharacterModelType,
// each holding its CM* class and a DragonBones armature whose slots show the swapped part images.
using System;
using UnityEngine;

public static class Models
{
	// ModelManager field suffix (model_X, model_bottom_X) and the model class, in CharacterModelType order.
	static readonly Tuple<string, Type>[] Kinds = {
		Tuple.Create("soldier", typeof(CMSoldier)),
		Tuple.Create("mage", typeof(CMMage)),
		Tuple.Create("preist", typeof(CMPriest)),
		Tuple.Create("archer", typeof(CMArcher)),
		Tuple.Create("paladin", typeof(CMPaladin)),
		Tuple.Create("thief", typeof(CMThief)),
		Tuple.Create("tramp", typeof(CMTramp)),
		Tuple.Create("elf", typeof(CMElf)),
		Tuple.Create("angel", typeof(CMAngel)),
		Tuple.Create("enemy_1", typeof(CMEnemy1)),
		Tuple.Create("enemy_2", typeof(CMEnemy2)),
		Tuple.Create("enemy_3", typeof(CMEnemy3)),
		Tuple.Create("enemy_boss_1", typeof(CMBoss1)),
		Tuple.Create("enemy_boss_2", typeof(CMBoss2)),
		Tuple.Create("final_boss_1", typeof(CMFinalBoss)),
		Tuple.Create("final_boss_2", typeof(CMFinalBoss)),
		Tuple.Create("final_boss_3", typeof(CMFinalBoss)),
	};

	// The persistent ModelManager (inactive until the scene is activated) with its model prefabs.
	public static GameObject Manager()
	{
		ModelManager manager = Builder.Add<ModelManager>("ModelManager", null, false);
		for (int i = 0; i < Kinds.Length; i++)
		{
			string name = "model_" + Kinds[i].Item1;
			Type type = Kinds[i].Item2;
			bool finalBoss = i >= 14;
			Transform model = Model(name, type, finalBoss);
			Transform bottom = Model("model_bottom_" + Kinds[i].Item1, type, finalBoss);
			typeof(ModelManager).GetField(name).SetValue(manager, model);
			typeof(ModelManager).GetField("model_bottom_" + Kinds[i].Item1).SetValue(manager, bottom);
		}
		return manager.gameObject;
	}

	// A model prefab: the CM* class on the root, its armature on a child; the part images are filled blank.
	static Transform Model(string name, Type type, bool finalBoss)
	{
		return Builder.Prefab(() => {
			GameObject root = new GameObject(name);
			CharacterModel model = (CharacterModel)root.AddComponent(type);
			model._armatureComp = Builder.Add<DragonBones.UnityArmatureComponent>("armature", root.transform);
			model.isFinalBossModel = finalBoss;
			return root;
		});
	}
}
