/*
 * One good record: id and goodType are int fields and isSold is a bool field, each read and
 * written under its own name.
 */
namespace GameDataEditor
{
	public class GDEGoodData : IGDEData
	{
		public GDEGoodData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public int goodType
		{
			get { return GetInt("goodType"); }
			set { SetInt("goodType", value); }
		}

		public bool isSold
		{
			get { return GetBool("isSold"); }
			set { SetBool("isSold", value); }
		}
	}
}
