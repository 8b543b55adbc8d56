/*
 * Holds three resource counts and the levels of their three mines as ints. Each property reads or
 * writes the field keyed by its own name through IGDEData.
 */
namespace GameDataEditor
{
	public class GDEDispatchData : IGDEData
	{
		public GDEDispatchData(string key) : base(key)
		{
		}

		public int WoodNum
		{
			get { return GetInt("WoodNum"); }
			set { SetInt("WoodNum", value); }
		}

		public int StoneNum
		{
			get { return GetInt("StoneNum"); }
			set { SetInt("StoneNum", value); }
		}

		public int CopperNum
		{
			get { return GetInt("CopperNum"); }
			set { SetInt("CopperNum", value); }
		}

		/// <summary>
		/// The mine levels pair with the counts above by resource: wood, stone, copper.
		/// </summary>
		public int WoodMineLv
		{
			get { return GetInt("WoodMineLv"); }
			set { SetInt("WoodMineLv", value); }
		}

		public int StoneMineLv
		{
			get { return GetInt("StoneMineLv"); }
			set { SetInt("StoneMineLv", value); }
		}

		public int CopperMineLv
		{
			get { return GetInt("CopperMineLv"); }
			set { SetInt("CopperMineLv", value); }
		}
	}
}
