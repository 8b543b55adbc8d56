/*
 * Forge record whose only field, the int forgeExp, is read with GetInt and written with SetInt.
 */
namespace GameDataEditor
{
	public class GDEForgeData : IGDEData
	{
		public GDEForgeData(string key) : base(key)
		{
		}

		public int forgeExp
		{
			get { return GetInt("forgeExp"); }
			set { SetInt("forgeExp", value); }
		}
	}
}
