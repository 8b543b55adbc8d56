/*
 * Job record: jobUnlockLv and goldCurrNum are ints, while goldAddStartTime is kept as a string
 * field, so the stored start time is text rather than a number.
 */
namespace GameDataEditor
{
	public class GDEJobsData : IGDEData
	{
		public GDEJobsData(string key) : base(key)
		{
		}

		public int jobUnlockLv
		{
			get { return GetInt("jobUnlockLv"); }
			set { SetInt("jobUnlockLv", value); }
		}

		public string goldAddStartTime
		{
			get { return GetString("goldAddStartTime"); }
			set { SetString("goldAddStartTime", value); }
		}

		public int goldCurrNum
		{
			get { return GetInt("goldCurrNum"); }
			set { SetInt("goldCurrNum", value); }
		}
	}
}
