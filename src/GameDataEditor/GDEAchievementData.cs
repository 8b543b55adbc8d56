/*
 * Wraps one achievement record. Each property reads or writes the field whose string key matches
 * its name through the IGDEData getters and setters.
 */
namespace GameDataEditor
{
	public class GDEAchievementData : IGDEData
	{
		public GDEAchievementData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public bool isRewardReceived
		{
			get { return GetBool("isRewardReceived"); }
			set { SetBool("isRewardReceived", value); }
		}
	}
}
