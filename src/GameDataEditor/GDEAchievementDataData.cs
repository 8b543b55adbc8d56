/*
 * Holds an achievement record's counters as twelve int fields, one per property. Each property
 * reads and writes the field whose string key equals its name through IGDEData's GetInt and
 * SetInt, so each key must match the data's field name exactly.
 */
namespace GameDataEditor
{
	public class GDEAchievementDataData : IGDEData
	{
		public GDEAchievementDataData(string key) : base(key)
		{
		}

		/// <summary>
		/// Every counter here is an int, so no value past 2,147,483,647 can be stored through these
		/// setters.
		/// </summary>
		public int login
		{
			get { return GetInt("login"); }
			set { SetInt("login", value); }
		}

		public int killEnemy
		{
			get { return GetInt("killEnemy"); }
			set { SetInt("killEnemy", value); }
		}

		public int killBoss
		{
			get { return GetInt("killBoss"); }
			set { SetInt("killBoss", value); }
		}

		public int forgeEquip
		{
			get { return GetInt("forgeEquip"); }
			set { SetInt("forgeEquip", value); }
		}

		public int forgePotion
		{
			get { return GetInt("forgePotion"); }
			set { SetInt("forgePotion", value); }
		}

		public int usePotion
		{
			get { return GetInt("usePotion"); }
			set { SetInt("usePotion", value); }
		}

		public int ownKnight
		{
			get { return GetInt("ownKnight"); }
			set { SetInt("ownKnight", value); }
		}

		public int ownKnightFightForce
		{
			get { return GetInt("ownKnightFightForce"); }
			set { SetInt("ownKnightFightForce", value); }
		}

		public int ownEquip
		{
			get { return GetInt("ownEquip"); }
			set { SetInt("ownEquip", value); }
		}

		public int finishTarget
		{
			get { return GetInt("finishTarget"); }
			set { SetInt("finishTarget", value); }
		}

		public int earnGold
		{
			get { return GetInt("earnGold"); }
			set { SetInt("earnGold", value); }
		}

		public int earnGem
		{
			get { return GetInt("earnGem"); }
			set { SetInt("earnGem", value); }
		}
	}
}
