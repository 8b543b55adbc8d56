/*
 * Target record: id, targetNum, targetID and NPCID are ints, while targetType and missionType are
 * strings. Field names are case-sensitive strings: this record uses targetID, while GDENpcData
 * uses targetId.
 */
namespace GameDataEditor
{
	public class GDETargetData : IGDEData
	{
		public GDETargetData(string key) : base(key)
		{
		}

		public int id
		{
			get { return GetInt("id"); }
			set { SetInt("id", value); }
		}

		public int targetNum
		{
			get { return GetInt("targetNum"); }
			set { SetInt("targetNum", value); }
		}

		public int targetID
		{
			get { return GetInt("targetID"); }
			set { SetInt("targetID", value); }
		}

		public string targetType
		{
			get { return GetString("targetType"); }
			set { SetString("targetType", value); }
		}

		public string missionType
		{
			get { return GetString("missionType"); }
			set { SetString("missionType", value); }
		}

		public int NPCID
		{
			get { return GetInt("NPCID"); }
			set { SetInt("NPCID", value); }
		}
	}
}
