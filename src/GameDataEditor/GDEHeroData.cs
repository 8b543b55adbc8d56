/*
 * Hero record: int and string fields go by name through GetInt, GetString and their setters. The
 * five equipped slots are nested GDEEquipmentData records read with GetItem and written with
 * SetItem. GDEPlayerData.heroesOwned lists these records.
 */
namespace GameDataEditor
{
	public class GDEHeroData : IGDEData
	{
		public GDEHeroData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public int exp
		{
			get { return GetInt("exp"); }
			set { SetInt("exp", value); }
		}

		public int lv
		{
			get { return GetInt("lv"); }
			set { SetInt("lv", value); }
		}

		public string name
		{
			get { return GetString("name"); }
			set { SetString("name", value); }
		}

		public int fightForce
		{
			get { return GetInt("fightForce"); }
			set { SetInt("fightForce", value); }
		}

		public int state
		{
			get { return GetInt("state"); }
			set { SetInt("state", value); }
		}

		/// <summary>
		/// Stored as an ordinary int field, written only through the setter and not derived from
		/// the object's own hash.
		/// </summary>
		public int hashCode
		{
			get { return GetInt("hashCode"); }
			set { SetInt("hashCode", value); }
		}

		public int starNumUpgradeTimes
		{
			get { return GetInt("starNumUpgradeTimes"); }
			set { SetInt("starNumUpgradeTimes", value); }
		}

		/// <summary>
		/// The potion bonuses are five separate int fields, one each for hp, str, def, mp and
		/// mgDamage, so a new stat needs its own property and field name.
		/// </summary>
		public int hpPotionAdd
		{
			get { return GetInt("hpPotionAdd"); }
			set { SetInt("hpPotionAdd", value); }
		}

		public int strPotionAdd
		{
			get { return GetInt("strPotionAdd"); }
			set { SetInt("strPotionAdd", value); }
		}

		public int defPotionAdd
		{
			get { return GetInt("defPotionAdd"); }
			set { SetInt("defPotionAdd", value); }
		}

		public int mpPotionAdd
		{
			get { return GetInt("mpPotionAdd"); }
			set { SetInt("mpPotionAdd", value); }
		}

		public int mgDamagePotionAdd
		{
			get { return GetInt("mgDamagePotionAdd"); }
			set { SetInt("mgDamagePotionAdd", value); }
		}

		/// <summary>
		/// Each slot has its own field name. The getter hands GetItem a lambda that builds a
		/// GDEEquipmentData from a key, and the setter passes the whole record to SetItem.
		/// </summary>
		public GDEEquipmentData equipedArmor
		{
			get { return GetItem("equipedArmor", k => new GDEEquipmentData(k)); }
			set { SetItem("equipedArmor", value); }
		}

		public GDEEquipmentData equipedMasterHand
		{
			get { return GetItem("equipedMasterHand", k => new GDEEquipmentData(k)); }
			set { SetItem("equipedMasterHand", value); }
		}

		public GDEEquipmentData equipedSlaveHand
		{
			get { return GetItem("equipedSlaveHand", k => new GDEEquipmentData(k)); }
			set { SetItem("equipedSlaveHand", value); }
		}

		public GDEEquipmentData equipedStone1
		{
			get { return GetItem("equipedStone1", k => new GDEEquipmentData(k)); }
			set { SetItem("equipedStone1", value); }
		}

		public GDEEquipmentData equipedStone2
		{
			get { return GetItem("equipedStone2", k => new GDEEquipmentData(k)); }
			set { SetItem("equipedStone2", value); }
		}
	}
}
