/*
 * Shows one relic by finding its row in the relic CSV, loading a sprite named after index, and
 * reading its name, maximum level and value per level. Tapping passes this relic to the
 * SDRelicUpgrade on this object or a parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SDRelic : MonoBehaviour {
	public int index;
	public int currentLv;
	public int maxLv;
	public int valPerLv;
	public Image relicImg;
	public Text relicName;
	public Text relicLv;

	void Start () {
	}

	public void initRelic () {
		List<Dictionary<string,string>> list = SDDataManager.Instance.ReadFromCSV ("relic");
		for (int i = 0; i < list.Count; i++) {
			Dictionary<string,string> row = list [i];
			// Matches as text, so the CSV value must equal index.ToString() exactly; every
			// matching row is applied, and later ones overwrite earlier ones.
			if (row ["index"] == index.ToString ()) {
				relicImg.sprite = Resources.Load<Sprite> ("Sprites/RelicImage/relic_"+index);
				relicName.text = row ["name"];
				maxLv = SDDataManager.Instance.getInteger (row ["maxLevel"]);
				valPerLv = SDDataManager.Instance.getInteger (row ["valPerLevel"]);
				// Shows currentLv as it stands, so it must be set before this call.
				relicLv.text = SDGameManager.T ("LV.") + currentLv;

			}
		}
	}

	public void btnTapped () {
		SDRelicUpgrade relicUpgrade = GetComponentInParent<SDRelicUpgrade> ();
		relicUpgrade.showRelicUpgradePanel (this);
	}

}
