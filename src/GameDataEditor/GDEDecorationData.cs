/*
 * Holds building levels and castle experience as int fields. Each property reads and writes the
 * field whose key is its own name through IGDEData's GetInt and SetInt. The keys start with a
 * capital letter, like the property names, and a lookup needs that exact spelling.
 */
namespace GameDataEditor
{
	public class GDEDecorationData : IGDEData
	{
		public GDEDecorationData(string key) : base(key)
		{
		}

		/// <summary>
		/// Ten of the properties are building levels ending in Lv, from WallLv to TheaterLv.
		/// </summary>
		public int WallLv
		{
			get { return GetInt("WallLv"); }
			set { SetInt("WallLv", value); }
		}

		public int GardenLv
		{
			get { return GetInt("GardenLv"); }
			set { SetInt("GardenLv", value); }
		}

		public int CongressHallLv
		{
			get { return GetInt("CongressHallLv"); }
			set { SetInt("CongressHallLv", value); }
		}

		public int KnightResidenceLv
		{
			get { return GetInt("KnightResidenceLv"); }
			set { SetInt("KnightResidenceLv", value); }
		}

		public int KnightRestaurantLv
		{
			get { return GetInt("KnightRestaurantLv"); }
			set { SetInt("KnightRestaurantLv", value); }
		}

		public int AltarLv
		{
			get { return GetInt("AltarLv"); }
			set { SetInt("AltarLv", value); }
		}

		public int StableLv
		{
			get { return GetInt("StableLv"); }
			set { SetInt("StableLv", value); }
		}

		public int UtilityRoomLv
		{
			get { return GetInt("UtilityRoomLv"); }
			set { SetInt("UtilityRoomLv", value); }
		}

		public int MageHallLv
		{
			get { return GetInt("MageHallLv"); }
			set { SetInt("MageHallLv", value); }
		}

		public int TheaterLv
		{
			get { return GetInt("TheaterLv"); }
			set { SetInt("TheaterLv", value); }
		}

		/// <summary>
		/// This is the only field here kept as experience rather than a level.
		/// </summary>
		public int MainCastleExp
		{
			get { return GetInt("MainCastleExp"); }
			set { SetInt("MainCastleExp", value); }
		}
	}
}
