using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle unit's hit points: damage with defense, dodge and reduction, healing, the HP bar and
/// the floating damage number. Reaching 0 HP kills the unit.
/// </summary>
public class SDHpController : MonoBehaviour
{
	public int CurrentHp;
	public int MaxHp;
	public bool isCriDmg;

	public Transform hpBar;			//shown or hidden as a whole
	public Transform hpBarFore;		//x scale = CurrentHp / MaxHp
	public Text hpText;
	public Text damageText;			//floating "-12" / "+5"

	private SDBattleUnit _unit;
	private float DAMAGE_TEXT_TIME = 0.8f;
	private int showTimes = 0;

	public void initHp(SDBattleUnit unit, int maxHp)
	{
		_unit = unit;
		MaxHp = Mathf.Max(1, maxHp);
		CurrentHp = MaxHp;
		isCriDmg = false;
		if (damageText)
		{
			damageText.gameObject.SetActive(false);
		}
		refreshHpBar();
		checkIfShowHpStatus();
	}

	/// <summary>
	/// When reduceByDefense is set the damage can be dodged (DODGE %) and is cut by DEF plus
	/// DmgReduction percent (at most 90%), but a hit that lands does at least 1. Without it the
	/// full amount is taken.
	/// </summary>
	public void getDamaged(int damage, bool reduceByDefense)
	{
		if (_unit.isDead)
		{
			return;
		}
		if (_unit._battleUnitType == SDConstants.BattleUnitType.Hero && PersistentSingleton<SDGameManager>.Instance.DEBUG_GODLIKE)
		{
			damage = 0;
		}
		bool isDodged = false;
		if (reduceByDefense && damage > 0)
		{
			if (UnityEngine.Random.Range(0, 100) < _unit.getUnitDODGE())
			{
				isDodged = true;
				damage = 0;
			}
			else
			{
				int reduction = Mathf.Clamp(_unit.getUnitDEF() + _unit.getUnitDmgReduction(), 0, 90);
				damage = Mathf.Max(1, Mathf.RoundToInt(damage * (100 - reduction) / 100f));
			}
		}
		damage = Mathf.Max(0, damage);
		CurrentHp = Mathf.Max(0, CurrentHp - damage);
		showHpChange(isDodged ? "MISS" : "-" + damage, isCriDmg ? Color.yellow : Color.red);
		isCriDmg = false;
		refreshHpBar();
		if (damage > 0 && _unit.EffectPlayPos)
		{
			PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHurt(_unit.EffectPlayPos.position);
		}
		if (CurrentHp <= 0)
		{
			_unit.die();
		}
		else if (damage > 0)
		{
			_unit.playHurtAnimation();
		}
	}

	/// <summary>
	/// Extra damage such as reflected damage: no defense, no dodge.
	/// </summary>
	public void getExtraDamaged(int damage)
	{
		getDamaged(damage, false);
	}

	public void addHp(int val)
	{
		if (_unit.isDead)
		{
			return;
		}
		CurrentHp = Mathf.Min(MaxHp, CurrentHp + Mathf.Max(0, val));
		showHpChange("+" + val, Color.green);
		refreshHpBar();
	}

	/// <summary>
	/// Heroes always show their HP bar; enemies only while a knight gives SDGameManager.showEnemyState.
	/// </summary>
	public void checkIfShowHpStatus()
	{
		if (!hpBar)
		{
			return;
		}
		bool show = !_unit.isDead && (_unit._battleUnitType == SDConstants.BattleUnitType.Hero || PersistentSingleton<SDGameManager>.Instance.showEnemyState);
		hpBar.gameObject.SetActive(show);
	}

	public void refreshHpBar()
	{
		if (hpBarFore)
		{
			hpBarFore.localScale = new Vector3((float)CurrentHp / MaxHp, 1f, 1f);
		}
		if (hpText)
		{
			hpText.text = CurrentHp + "/" + MaxHp;
		}
	}

	public void showHpChange(string s, Color c)
	{
		if (!damageText)
		{
			return;
		}
		damageText.text = s;
		damageText.color = c;
		damageText.gameObject.SetActive(true);
		StartCoroutine(IEHideHpChange(++showTimes));
	}

	/// <summary>
	/// Only the last change shown hides the text, so quick hits keep it up.
	/// </summary>
	public IEnumerator IEHideHpChange(int times)
	{
		yield return new WaitForSeconds(DAMAGE_TEXT_TIME);
		if (times == showTimes)
		{
			damageText.gameObject.SetActive(false);
		}
	}
}
