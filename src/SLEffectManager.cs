/*
 * Persistent singleton that holds effect prefabs and UI sprite tables. Each play method plays a
 * sound by index through SDGameManager's audioManager, then asks SLGameObjectPool for an instance
 * of its prefab at pos with no rotation. Both SDGameManager's music setup and an
 * SLGameObjectPool.Instance must exist first. The pool keys by prefab reference, so every field
 * below is its own pool, and the first call for a prefab registers it without showing anything.
 * The returned Transform is not kept, so callers cannot move or stop a spawned effect through this
 * class.
 */
using UnityEngine;

public class SLEffectManager : PersistentSingleton<SLEffectManager> {
	
	/// <summary>
	/// Local variants are separate prefabs from their plain ones and get separate pools.
	/// </summary>
	public Transform commonEffectNormalAttack;
	public Transform commonEffectLightning;
	public Transform commonEffectLocalLightning;
	public Transform commonEffectCriticalAttack;
	public Transform commonEffectHeal;
	public Transform commonEffectLocalHeal;
	public Transform commonEffectLocalAddMp; //新增
	public Transform commonEffectSleep;
	public Transform commonEffectBlind;
	public Transform commonEffectPoison;
	public Transform commonEffectBurn;
	public Transform commonEffectHurt;
	public Transform commonEffectStorm;
	public Transform commonEffectBless;
	public Transform commonEffectLocalBless;
	public Transform commonEffectPurify;
	public Transform commonEffectAOEArrow;	
	public Transform commonEffectFireArrow;
	public Transform commonEffectBlock;
	public Transform commonEffectLocalBlock;
	public Transform commonEffectLocalTaunt;
	public Transform commonEffectShield;
	public Transform commonEffectLocalShield;
	public Transform commonEffectHide;
	public Transform commonEffectLocalHide;
	public Transform commonEffectRevive;
	public Transform commonEffectProtect;

	/// <summary>
	/// The sprite tables are not read inside this class.
	/// </summary>
	public Sprite[] rarityFrameSps;
	public Sprite[] rarityBigFrameSps;
	public Sprite[] rarityBattleFrameSps;
	public Sprite[] bagItemBgSps;
	public Sprite[] typeBtnBgSps;
	public Sprite[] forgeTypeBtnBgSps;
	public Sprite[] heroDetailFrameSps;
	public Sprite[] storeItemBgSps;
	public Sprite[] equipFrameSps;
	public Sprite[] careerIconSps;
	public Sprite[] heroStatusSps;
	public Sprite[] knightManageFrameSps;

	void Start () {
		
	}

	public void playEnemyBornEffect(Vector3 pos ,Transform parent){
	}
	
	public void playCommonEffectNormalAttack(Vector3 pos)
	{
		// Sound index 18 is shared only with playCommonEffectCriticalAttack.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(18);
		// pos is in world space, since the pool sets Transform.position, and rotation is always
		// identity.
		SLGameObjectPool.Instance.Instantiate(commonEffectNormalAttack, pos, Quaternion.identity);
	}
	public void playCommonEffectProtect(Vector3 pos)
	{
		// Index 19 is the most shared sound: Protect, Lightning, LocalLightning, Storm, FireArrow,
		// AOEArrow, Bless and LocalBless all use it.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectProtect, pos, Quaternion.identity);
	}
	public void playCommonEffectRevive(Vector3 pos)
	{
		// Index 17 is used by Revive alone.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(17);
		SLGameObjectPool.Instance.Instantiate(commonEffectRevive, pos, Quaternion.identity);
	}
	
	public void playCommonEffectLightning(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectLightning, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalLightning(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalLightning, pos, Quaternion.identity);
	}

	public void playCommonEffectLocalHide(Vector3 pos)
	{
		// Index 0 is shared by the hide, shield, block, taunt, sleep and blind effects.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalHide, pos, Quaternion.identity);
	}
	public void playCommonEffectHide(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectHide, pos, Quaternion.identity);
	}
	public void playCommonEffectShield(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectShield, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalShield(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalShield, pos, Quaternion.identity);
	}

	public void playCommonEffectBlock(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectBlock, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalBlock(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalBlock, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalTaunt(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalTaunt, pos, Quaternion.identity);
	}
	
	public void playCommonEffectStorm(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectStorm, pos, Quaternion.identity);
	}
	
	public void playCommonEffectFireArrow(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectFireArrow, pos, Quaternion.identity);
	}
	public void playCommonEffectAOEArrow(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectAOEArrow, pos, Quaternion.identity);
	}
	
	public void playCommonEffectPurify(Vector3 pos)
	{
		// Index 16 is shared by Purify, Heal, LocalHeal and LocalAddMp.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(16);
		SLGameObjectPool.Instance.Instantiate(commonEffectPurify, pos, Quaternion.identity);
	}
	
	public void playCommonEffectBless(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectBless, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalBless(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(19);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalBless, pos, Quaternion.identity);
	}
	
	public void playCommonEffectCriticalAttack(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(18);
		SLGameObjectPool.Instance.Instantiate(commonEffectCriticalAttack, pos, Quaternion.identity);
	}
	
	
	public void playCommonEffectHeal(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(16);
		SLGameObjectPool.Instance.Instantiate(commonEffectHeal, pos, Quaternion.identity);
	}
	public void playCommonEffectLocalHeal(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(16);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalHeal, pos, Quaternion.identity);
	}

	//新增加mp
	public void playCommonEffectLocalAddMp(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(16);
		SLGameObjectPool.Instance.Instantiate(commonEffectLocalAddMp, pos, Quaternion.identity);
	}
	
	public void playCommonEffectSleep(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectSleep, pos, Quaternion.identity);
	}
	
	public void playCommonEffectBlind(Vector3 pos)
	{
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(0);
		SLGameObjectPool.Instance.Instantiate(commonEffectBlind, pos, Quaternion.identity);
	}
	
	public void playCommonEffectPoison(Vector3 pos)
	{
		// Index 20 is used by Poison alone.
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(20);
		SLGameObjectPool.Instance.Instantiate(commonEffectPoison, pos, Quaternion.identity);
	}
	
	public void playCommonEffectBurn(Vector3 pos)
	{
		// Burn and Hurt spawn their prefab with no sound.
		SLGameObjectPool.Instance.Instantiate(commonEffectBurn, pos, Quaternion.identity);
	}
	
	public void playCommonEffectHurt(Vector3 pos)
	{
		SLGameObjectPool.Instance.Instantiate(commonEffectHurt, pos, Quaternion.identity);
	}
	
}
