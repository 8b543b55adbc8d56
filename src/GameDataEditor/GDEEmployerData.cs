/*
 * Wraps one employer record with three int fields and one bool. Each property is read or written
 * through IGDEData under a key equal to its name.
 */
namespace GameDataEditor
{
	public class GDEEmployerData : IGDEData
	{
		public GDEEmployerData(string key) : base(key)
		{
		}

		public int employerId
		{
			get { return GetInt("employerId"); }
			set { SetInt("employerId", value); }
		}

		public int employerLv
		{
			get { return GetInt("employerLv"); }
			set { SetInt("employerLv", value); }
		}

		public int employerExp
		{
			get { return GetInt("employerExp"); }
			set { SetInt("employerExp", value); }
		}

		/// <summary>
		/// This is the only bool here, so it goes through GetBool and SetBool instead of the int
		/// accessors.
		/// </summary>
		public bool isHired
		{
			get { return GetBool("isHired"); }
			set { SetBool("isHired", value); }
		}
	}
}
