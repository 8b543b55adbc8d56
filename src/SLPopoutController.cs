using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's popups. Each Create call builds a "Popout" object in the scene holding a "Title" and
/// a "Content" text and its buttons: "ConfirmBtn", plus "CancelBtn" for a confirm-or-cancel alert
/// ("Confirm2Btn" for the second purchase choice). A button closes the popup and then calls the
/// callback with its action. A message (CreatePopoutMessage) has no buttons and closes itself.
/// </summary>
public class SLPopoutController : MonoBehaviour
{
	public enum PopoutWindowAlertType
	{
		ConfrimMessage,
		ConfrimOrCancel
	}

	public enum PopoutWindowAlertActionType
	{
		OnCancel,
		OnConfirm,
		OnConfirm2
	}

	// Seconds a message stays on screen.
	public const float MESSAGE_SHOW_TIME = 2f;

	// Alerts currently open; a destroyed one compares equal to null and no longer counts.
	static List<SLPopoutController> openAlerts = new List<SLPopoutController>();

	/// <summary>
	/// True while an alert with buttons is open (the back key waits for it to be answered).
	/// </summary>
	public static bool isShowingPopout
	{
		get
		{
			openAlerts.RemoveAll(p => p == null);
			return openAlerts.Count > 0;
		}
	}

	Action<SLPopoutController, PopoutWindowAlertActionType> _callback;
	bool isClosed = false;

	#region alerts
	public static void CreatePopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateCoinRewardsPopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutCoinRewardConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateGemRewardsPopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutGemRewardConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateFirstAdsExplainPopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutFirstAdsExplainConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateForgeUnlockPopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutForgeUnlockConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateFreeCoinPopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutFreeCoinConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	/// <summary>
	/// The title slot carries the unlock price, e.g. "500".
	/// </summary>
	public static void CreateJobsUnlockPopoutAlert(string price, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutJobsUnlockConfirmCon")
	{
		CreateAlert(price, content, type, callback);
	}

	public static void CreateNoviceGiftPurchasePopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutNoviceGiftPurchaseConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void CreateVipStorePurchasePopoutAlert(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutVipStorePurchaseConfirmCon")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void RatePopout(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "")
	{
		CreateAlert(title, content, type, callback);
	}

	public static void FeedbackPopout(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "")
	{
		CreateAlert(title, content, type, callback);
	}

	/// <summary>
	/// Offers an ad ticket (confirm) or the video (cancel).
	/// </summary>
	public static void PurchasePopoutAds1(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "")
	{
		CreateAlert(title, content, type, callback);
	}

	/// <summary>
	/// Offers an ad ticket (confirm) or gems (second confirm), besides cancel.
	/// </summary>
	public static void PurchasePopoutAds2(string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "")
	{
		SLPopoutController popout = CreateAlert(title, content, type, callback);
		popout.AddButton("Confirm2Btn", PopoutWindowAlertActionType.OnConfirm2);
	}

	/// <summary>
	/// Offline mining rewards: the three amounts go to the "Wood", "Stone" and "Copper" texts.
	/// </summary>
	public static void CreateMaterialRewardsPopoutAlert(string title, string content, string wood, string stone, string copper, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutMaterialRewardConfirmCon")
	{
		SLPopoutController popout = CreateAlert(title, content, type, callback);
		popout.AddText("Wood", wood);
		popout.AddText("Stone", stone);
		popout.AddText("Copper", copper);
	}

	/// <summary>
	/// Bought gift: its picture ("Icon", loaded from imageName), its name ("ItemName"), the heading
	/// in "Title" and the amount in "Content".
	/// </summary>
	public static void CreateNoviceGiftBuySuccessPopoutAlert(string imageName, string itemName, string title, string content, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon")
	{
		SLPopoutController popout = CreateAlert(title, content, type, callback);
		Image icon = new GameObject("Icon").AddComponent<Image>();
		icon.transform.SetParent(popout.transform, false);
		icon.sprite = Resources.Load<Sprite>(imageName);
		popout.AddText("ItemName", itemName);
	}

	/// <summary>
	/// Training result: the stats before in "Before" and after in "After".
	/// </summary>
	public static void CreateTrainLvUpPopoutAlert(string title, string before, string after, int viewId, bool withMask, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null, string prefabPath = "Windows/PopoutTrainConfirmCon")
	{
		SLPopoutController popout = CreateAlert(title, string.Empty, type, callback);
		popout.AddText("Before", before);
		popout.AddText("After", after);
	}
	#endregion

	#region message
	/// <summary>
	/// A short note without buttons; it closes by itself after MESSAGE_SHOW_TIME and then calls
	/// the callback, if any.
	/// </summary>
	public static void CreatePopoutMessage(string content, int viewId = VIEW_ID.PopOutWindow, Action<SLPopoutController, PopoutWindowAlertActionType> callback = null)
	{
		SLPopoutController popout = Create(string.Empty, content, callback);
		popout.StartCoroutine(popout.IECloseLater(MESSAGE_SHOW_TIME));
	}

	IEnumerator IECloseLater(float seconds)
	{
		yield return new WaitForSecondsRealtime(seconds);
		Close(PopoutWindowAlertActionType.OnConfirm);
	}
	#endregion

	static SLPopoutController CreateAlert(string title, string content, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> callback)
	{
		SLPopoutController popout = Create(title, content, callback);
		popout.AddButton("ConfirmBtn", PopoutWindowAlertActionType.OnConfirm);
		if (type == PopoutWindowAlertType.ConfrimOrCancel)
		{
			popout.AddButton("CancelBtn", PopoutWindowAlertActionType.OnCancel);
		}
		openAlerts.Add(popout);
		return popout;
	}

	static SLPopoutController Create(string title, string content, Action<SLPopoutController, PopoutWindowAlertActionType> callback)
	{
		GameObject go = new GameObject("Popout");
		SLPopoutController popout = go.AddComponent<SLPopoutController>();
		popout._callback = callback;
		popout.AddText("Title", title);
		popout.AddText("Content", content);
		return popout;
	}

	void AddText(string objName, string value)
	{
		Text text = new GameObject(objName).AddComponent<Text>();
		text.transform.SetParent(transform, false);
		text.text = value;
	}

	void AddButton(string objName, PopoutWindowAlertActionType action)
	{
		Button btn = new GameObject(objName).AddComponent<Button>();
		btn.transform.SetParent(transform, false);
		btn.onClick.AddListener(() => Close(action));
	}

	/// <summary>
	/// Hides and destroys the popup first, so a popup opened by the callback is the only one
	/// showing; a second press does nothing.
	/// </summary>
	public void Close(PopoutWindowAlertActionType action)
	{
		if (isClosed)
		{
			return;
		}
		isClosed = true;
		openAlerts.Remove(this);
		gameObject.SetActive(false);
		Destroy(gameObject);
		if (_callback != null)
		{
			_callback(this, action);
		}
	}
}
