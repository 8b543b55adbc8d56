/*
 * Typed access to one equipment record: each int property reads or writes the field of the same
 * name through GetInt and SetInt of the IGDEData base, which receives the record key.
 */
namespace GameDataEditor
{
	public class GDEEquipmentData : IGDEData
	{
		public GDEEquipmentData(string key) : base(key)
		{
		}

		public int equipId
		{
			get { return GetInt("equipId"); }
			set { SetInt("equipId", value); }
		}

		public int equipLv
		{
			get { return GetInt("equipLv"); }
			set { SetInt("equipLv", value); }
		}

		public int equipType
		{
			get { return GetInt("equipType"); }
			set { SetInt("equipType", value); }
		}

		public int equipFightForce
		{
			get { return GetInt("equipFightForce"); }
			set { SetInt("equipFightForce", value); }
		}
	}
}
