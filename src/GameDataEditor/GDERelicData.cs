/*
 * Relic record with an int id and a bool isOwned, each accessed by field name through the base.
 */
namespace GameDataEditor
{
	public class GDERelicData : IGDEData
	{
		public GDERelicData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public bool isOwned
		{
			get { return GetBool("isOwned"); }
			set { SetBool("isOwned", value); }
		}
	}
}
