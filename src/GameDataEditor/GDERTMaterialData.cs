/*
 * Material record pairing an int id with an int num, both read and written by name.
 */
namespace GameDataEditor
{
	public class GDERTMaterialData : IGDEData
	{
		public GDERTMaterialData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public int num
		{
			get { return GetInt("num"); }
			set { SetInt("num", value); }
		}
	}
}
