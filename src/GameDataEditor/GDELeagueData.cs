/*
 * League record made only of int fields, read and written by name: a current mine id, three caps
 * (knights, dispatches, hire level) and one unlock level per career. GDEPlayerData.league returns
 * it through GetItem, and Reset_league restores it with ResetItem.
 */
namespace GameDataEditor
{
	public class GDELeagueData : IGDEData
	{
		public GDELeagueData(string key) : base(key)
		{
		}

		public int currentMineID
		{
			get { return GetInt("currentMineID"); }
			set { SetInt("currentMineID", value); }
		}

		public int maxKnightNum
		{
			get { return GetInt("maxKnightNum"); }
			set { SetInt("maxKnightNum", value); }
		}

		public int maxDispatchNum
		{
			get { return GetInt("maxDispatchNum"); }
			set { SetInt("maxDispatchNum", value); }
		}

		public int maxKnightHireLevel
		{
			get { return GetInt("maxKnightHireLevel"); }
			set { SetInt("maxKnightHireLevel", value); }
		}

		/// <summary>
		/// Soldier, Mage, Priest, Archer, Paladin, Thief, Tramp, Elf and Angel each have an
		/// independent field, so adding a career means adding a property with a new field name.
		/// </summary>
		public int unlockLvSoldier
		{
			get { return GetInt("unlockLvSoldier"); }
			set { SetInt("unlockLvSoldier", value); }
		}

		public int unlockLvMage
		{
			get { return GetInt("unlockLvMage"); }
			set { SetInt("unlockLvMage", value); }
		}

		public int unlockLvPriest
		{
			get { return GetInt("unlockLvPriest"); }
			set { SetInt("unlockLvPriest", value); }
		}

		public int unlockLvArcher
		{
			get { return GetInt("unlockLvArcher"); }
			set { SetInt("unlockLvArcher", value); }
		}

		public int unlockLvPaladin
		{
			get { return GetInt("unlockLvPaladin"); }
			set { SetInt("unlockLvPaladin", value); }
		}

		public int unlockLvThief
		{
			get { return GetInt("unlockLvThief"); }
			set { SetInt("unlockLvThief", value); }
		}

		public int unlockLvTramp
		{
			get { return GetInt("unlockLvTramp"); }
			set { SetInt("unlockLvTramp", value); }
		}

		public int unlockLvElf
		{
			get { return GetInt("unlockLvElf"); }
			set { SetInt("unlockLvElf", value); }
		}

		public int unlockLvAngel
		{
			get { return GetInt("unlockLvAngel"); }
			set { SetInt("unlockLvAngel", value); }
		}
	}
}
