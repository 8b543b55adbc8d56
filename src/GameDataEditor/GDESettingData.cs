/*
 * Settings record made only of bool fields: music, sound effects, auto battle, the speed-3 mode
 * flag and push. Each is read with GetBool and written with SetBool under its own name.
 */
namespace GameDataEditor
{
	public class GDESettingData : IGDEData
	{
		public GDESettingData(string key) : base(key)
		{
		}

		public bool isMusicOn
		{
			get { return GetBool("isMusicOn"); }
			set { SetBool("isMusicOn", value); }
		}

		public bool isSoundEffectOn
		{
			get { return GetBool("isSoundEffectOn"); }
			set { SetBool("isSoundEffectOn", value); }
		}

		public bool isAutoBattle
		{
			get { return GetBool("isAutoBattle"); }
			set { SetBool("isAutoBattle", value); }
		}

		public bool isSpeed3ModeEnabled
		{
			get { return GetBool("isSpeed3ModeEnabled"); }
			set { SetBool("isSpeed3ModeEnabled", value); }
		}

		public bool enablePush
		{
			get { return GetBool("enablePush"); }
			set { SetBool("enablePush", value); }
		}
	}
}
