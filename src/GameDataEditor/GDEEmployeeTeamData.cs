/*
 * Holds a team of three employee slots as int fields. Each property reads and writes the field
 * under its own name through IGDEData.
 */
namespace GameDataEditor
{
	public class GDEEmployeeTeamData : IGDEData
	{
		public GDEEmployeeTeamData(string key) : base(key)
		{
		}

		public int employee1Hashcode
		{
			get { return GetInt("employee1Hashcode"); }
			set { SetInt("employee1Hashcode", value); }
		}

		public int employee2Hashcode
		{
			get { return GetInt("employee2Hashcode"); }
			set { SetInt("employee2Hashcode", value); }
		}

		public int employee3Hashcode
		{
			get { return GetInt("employee3Hashcode"); }
			set { SetInt("employee3Hashcode", value); }
		}
	}
}
