// Stand-in for the phone behind the game's Java calls: the activity's answers to systemLanguage, checkGoogleSupport, onPay and checkRedeem
// (the last three sent on the next frame to the scene object that receives them, as the phone's UnitySendMessage would).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		// Billing answers unpaid unless a test sets this.
		public static bool BillingPaid = false;

		// Codes the redeem service accepts, each once: the setting GAME_REDEEM_CODES, comma-separated (none by default).
		static List<string> RedeemCodes => new List<string>((Environment.GetEnvironmentVariable("GAME_REDEEM_CODES") ?? "").Split(','));

		// The codes already redeemed, kept in the data folder.
		static string RedeemedPath => Path.Combine(Application.persistentDataPath, "redeemed.txt");
		static readonly List<Action> answers = new List<Action>();

		// Answers a call: a plain value for a query (systemLanguage), else null and, where the game waits for it, a message later.
		internal static object Call(string className, string method, object[] args)
		{
			Debug.Log("Android " + className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args, a => "" + a)) + ")");
			switch (method)
			{
				case "systemLanguage":
					SystemLanguage lang = Application.systemLanguage;
					return lang == SystemLanguage.ChineseTraditional ? "ct" : lang == SystemLanguage.Chinese || lang == SystemLanguage.ChineseSimplified ? "cn" : "en";
				case "checkGoogleSupport":
					Answer("LoginSuccess", null);
					break;
				case "onPay":
					Answer(BillingPaid ? "PaySuccess" : "PayFail", "" + args[0]);
					break;
				case "checkRedeem":
					string code = "" + args[1];
					if (File.Exists(RedeemedPath) && Array.IndexOf(File.ReadAllLines(RedeemedPath), code) >= 0)
						Answer("CheckRedeemFailWithResultCode", "2");
					else if (code != "" && RedeemCodes.Contains(code))
					{
						File.AppendAllLines(RedeemedPath, new[] { code });
						Answer("CheckRedeemSuccess", code);
					}
					else
						Answer("CheckRedeemFail", code);
					break;
			}
			return null;
		}

		static void Answer(string method, string arg)
		{
			answers.Add(() => SendToReceiver(method, arg));
			Engine.Tick -= Deliver;
			Engine.Tick += Deliver;
		}

		static void Deliver()
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action a in due)
				a();
		}

		// The active scene objects with a component that has the method receive it; no receiver, no answer.
		static void SendToReceiver(string method, string arg)
		{
			foreach (GameObject root in new List<GameObject>(Engine.SceneRoots))
				Send(root.transform, method, arg);
		}

		static void Send(Transform t, string method, string arg)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null)
					continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : new object[] { arg });
			}
			for (int i = 0; i < t.childCount; i++)
				Send(t.GetChild(i), method, arg);
		}
	}
}
