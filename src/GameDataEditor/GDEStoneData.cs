/*
 * Stone record with four int fields (id, lv, num and stoneType), laid out like GDEHandheldData
 * apart from the name of the type field.
 */
namespace GameDataEditor
{
	public class GDEStoneData : IGDEData
	{
		public GDEStoneData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public int lv
		{
			get { return GetInt("lv"); }
			set { SetInt("lv", value); }
		}

		public int num
		{
			get { return GetInt("num"); }
			set { SetInt("num", value); }
		}

		public int stoneType
		{
			get { return GetInt("stoneType"); }
			set { SetInt("stoneType", value); }
		}
	}
}
