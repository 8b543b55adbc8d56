// The prefabs the game loads from Resources or instantiates, built as Unity would load them.
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
		Engine.RegisterPrefab("Music/bgm", () => {
			GameObject bgm = new GameObject("bgm");
			bgm.AddComponent<AudioSource>();
			bgm.AddComponent<SLSoundManager>().audioSource = bgm.GetComponent<AudioSource>();
			return bgm;
		});
		Engine.RegisterPrefab("Prefab/AD_SDK_MOUDULE", () => new GameObject("AD_SDK_MOUDULE").AddComponent<AndroidAdSdk>().gameObject);
	}
}
