// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): each report is only logged.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		/// <summary>
		/// The app key is ignored and no session is started; only the channel is logged.
		/// </summary>
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Debug.Log("Umeng: start, channel " + channelId);
		}

		public static void Event(string eventId, string label)
		{
			Debug.Log("Umeng: event " + eventId + " " + label);
		}
	}

	public class GA : Analytics
	{
		public enum PaySource { Paypal = 3 }

		public static void Pay(double cash, PaySource source, double coin)
		{
			Debug.Log("Umeng: pay " + cash + " by " + source + " for " + coin);
		}

		public static void StartLevel(string level)
		{
			Debug.Log("Umeng: start level " + level);
		}
	}
}
