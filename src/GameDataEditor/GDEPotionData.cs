/*
 * Potion record: id and num are ints and canUseInGame is a bool, each stored under its own field
 * name; GDEPlayerData.potions lists them.
 */
namespace GameDataEditor
{
	public class GDEPotionData : IGDEData
	{
		public GDEPotionData(string key) : base(key)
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

		public bool canUseInGame
		{
			get { return GetBool("canUseInGame"); }
			set { SetBool("canUseInGame", value); }
		}
	}
}
