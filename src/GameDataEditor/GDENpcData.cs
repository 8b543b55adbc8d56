/*
 * NPC record holding two int fields, state and targetId, each read and written under its own name.
 */
namespace GameDataEditor
{
	public class GDENpcData : IGDEData
	{
		public GDENpcData(string key) : base(key)
		{
		}

		public int state
		{
			get { return GetInt("state"); }
			set { SetInt("state", value); }
		}

		public int targetId
		{
			get { return GetInt("targetId"); }
			set { SetInt("targetId", value); }
		}
	}
}
