using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle team: six seats (RTSingleHeroTeamItem children), seat i showing playerData.heroesTeam[i].
/// An empty seat opens the knight picker (SDHeroesSelect in Battlefield mode); a filled seat opens
/// the knight's detail, where the knight can be changed or taken out of the team.
/// </summary>
public class SDHeroSelect : MonoBehaviour {
	public RTSingleHeroTeamItem[] heroItems;
	public Transform heroesSelectPanel;

	void OnEnable () {
		initHeroSelect ();
	}

	public void initHeroSelect () {
		for (int i = 0; i < heroItems.Length; i++) {
			heroItems [i].index = i;
			heroItems [i].initHero (SDDataManager.Instance.GetHeroHashcodeByTeamIndex (i));
		}
	}

	/// <summary>
	/// Called by a seat; the seat index is kept in currentHeroTeamIndex, which the picker and the
	/// equip lists read.
	/// </summary>
	public void heroBtnTapped (int index) {
		SDGameManager.Instance.isSelectKnight = true;
		SDGameManager.Instance.knightSelectType = SDConstants.KnightSelectType.Battlefield;
		SDGameManager.Instance.currentHeroTeamIndex = index;
		int hashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (index);
		if (hashcode == 0) {
			showHeroesSelectPanel ();
		} else {
			Transform heroDetail = heroesSelectPanel.GetComponent<SDHeroesSelect> ().heroDetail;
			if (!heroDetail.gameObject.activeSelf) {
				UIEffectManager.Instance.showAnimFadeIn (heroDetail);
			}
			heroDetail.GetComponent<SDHeroDetail> ().InitHeroDetailPanel (hashcode);
		}
	}

	public void showHeroesSelectPanel () {
		SDGameManager.Instance.isSelectKnight = true;
		SDGameManager.Instance.knightSelectType = SDConstants.KnightSelectType.Battlefield;
		heroesSelectPanel.localScale = Vector3.one;
		UIEffectManager.Instance.showAnimFadeIn (heroesSelectPanel);
		SDHeroesSelect heroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect> ();
		heroesSelect.index = SDGameManager.Instance.currentHeroTeamIndex;
		heroesSelect.heroesInit ();
		heroesSelect.resetScollViewPosition ();
	}

	/// <summary>
	/// The picked knight leaves any other team first, the seat's former knight goes back to idle,
	/// then the seat is written.
	/// </summary>
	public void setHeroToTeam (int hashcode) {
		int index = SDGameManager.Instance.currentHeroTeamIndex;
		int oldHashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (index);
		if (oldHashcode != 0) {
			SDDataManager.Instance.removeHeroFromBattleTeam (oldHashcode);
		}
		SDDataManager.Instance.removeFromTeam (hashcode);
		SDDataManager.Instance.SetHeroTeam (index, hashcode);
		initHeroSelect ();
	}

	public void changeHeroBtnTapped () {
		hideHeroDetail ();
		showHeroesSelectPanel ();
	}

	public void removeHeroBtnTapped () {
		int hashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (SDGameManager.Instance.currentHeroTeamIndex);
		if (hashcode != 0) {
			SDDataManager.Instance.removeHeroFromBattleTeam (hashcode);
		}
		hideHeroDetail ();
		initHeroSelect ();
	}

	void hideHeroDetail () {
		Transform heroDetail = heroesSelectPanel.GetComponent<SDHeroesSelect> ().heroDetail;
		if (heroDetail.gameObject.activeSelf) {
			UIEffectManager.Instance.hideAnimFadeOut (heroDetail);
		}
	}
}
