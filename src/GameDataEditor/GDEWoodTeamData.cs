/*
 * Has the same three int fields as GDEStoneTeamData, knight1Hashcode to knight3Hashcode, each read
 * with GetInt and written with SetInt by name.
 */
namespace GameDataEditor
{
	public class GDEWoodTeamData : IGDEData
	{
		public GDEWoodTeamData(string key) : base(key)
		{
		}

		public int knight1Hashcode
		{
			get { return GetInt("knight1Hashcode"); }
			set { SetInt("knight1Hashcode", value); }
		}

		public int knight2Hashcode
		{
			get { return GetInt("knight2Hashcode"); }
			set { SetInt("knight2Hashcode", value); }
		}

		public int knight3Hashcode
		{
			get { return GetInt("knight3Hashcode"); }
			set { SetInt("knight3Hashcode", value); }
		}
	}
}
