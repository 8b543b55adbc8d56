/*
 * Backs up and restores a player's save data in a LeanCloud "gameData" table, with one record per
 * Game Center player id. The upload and download buttons show a confirm popup, then a login check,
 * then uploadData or downloadData, which query for the user's record inside async continuations.
 * Those continuations report back only by setting the two flags or the pending action. Update
 * polls these each frame and shows the result popup or applies downloaded data. Upload sends the
 * GDE save string, coins, gems and eight PlayerPrefs ints, and download writes the same fields
 * back locally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LeanCloud;
using UnityEngine.UI;
using System;

public class RTLeanCloudManager : MonoBehaviour {
	/// <summary>
	/// Set by upload continuations once the final save succeeds; Update reads it, clears it and
	/// shows the success popup.
	/// </summary>
	private bool uploadDataSuccessFlag = false;
	/// <summary>
	/// Set on any upload or download failure: a cancelled or faulted task, no record to download,
	/// or an AVException. Update clears it and shows the generic failure popup.
	/// </summary>
	private bool downloadDataFailFlag = false;
	/// <summary>
	/// Slot through which a download continuation hands work to Update. It is volatile so Update
	/// sees the continuation's write. It holds one action, so a later assignment replaces one that
	/// has not run yet.
	/// </summary>
	private volatile Action pendingMainThreadAction = null;
	/// <summary>
	/// Caches the Game Center player id filled by getUserUniqId; empty means it has not been
	/// fetched yet.
	/// </summary>
	public string UserUniqId = string.Empty;

	public Text uploadDataTimeText;

	void Start () {
		uploadDataSuccessFlag = false;
		downloadDataFailFlag = false;

		// Starts an async lookup; the label stays empty until a record is found.
		refreshLastUploadDataTime();
	}

	/// <summary>
	/// 刷新上传数据时间,如果GDEData存在,则代表之前已成功上传过,需要刷新时间文本
	/// 如果GDEData不存在,则时间文本为空,无需刷新
	/// </summary>
    public void refreshLastUploadDataTime()
	{
		if(uploadDataTimeText != null)
		{
			// Cleared first so the label shows nothing when the player is not authenticated, the
			// query fails or no record exists.
			uploadDataTimeText.text = string.Empty;
			if(GameCenterManager.IsPlayerAuthenticated)
			{
				AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
								.WhereEqualTo("userName",getUserUniqId());
				try 
				{
					query.FindAsync().ContinueWith(t => {
						//call back   
						UnityEngine.Debug.Log("checkuploadData  result");
						if(t.IsCanceled || t.IsFaulted)
						{
							return;
						}
						var todos =t.Result;
						UnityEngine.Debug.Log("uploadData result success");			
						if (todos != null)
						{
							UnityEngine.Debug.Log("uploadData exist");
							// Only the first match is used, and a null Current is treated as
							// having no saved record.
							IEnumerator<AVObject> enumerator = todos.GetEnumerator();
							enumerator.MoveNext();
						
							AVObject todo = enumerator.Current;
							if (todo == null)
							{
								UnityEngine.Debug.Log("uploadData current data not exist ");
							}
							else
							{
								UnityEngine.Debug.Log("uploadData current data exist ");
								// Shows the record's updatedAt, so the label reflects the last
								// successful upload for this player id.
								uploadDataTimeText.text = todo["updatedAt"].ToString();
							}
						}
						else
						{
							UnityEngine.Debug.Log("uploadData not exist ");
						}
					});
				} catch (AVException ex) 
				{
					UnityEngine.Debug.Log("avException" + ex);
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reads the field once into a local, clears it and runs it, so each handed-over action
		// runs at most once.
		Action pending = pendingMainThreadAction;
		if(pending != null)
		{
			pendingMainThreadAction = null;
			pending();
		}
		// Success is checked first, so if both flags are set in one frame the failure popup
		// appears on the next frame.
		if(uploadDataSuccessFlag)
		{
			uploadDataSuccessFlag = false;
			popUploadSuccessMsg();
		}
		else if(downloadDataFailFlag)
		{
			downloadDataFailFlag = false;
			popOutFailMsg();
		}
	}

	/// <summary>
	/// 获取用户UUID作为UserId。如果用户已登陆Apple Game Center,则使用Game Center的PlayerId作为UserUniqId，
	/// 否则可以根据情况判断是操作相关操作
	/// </summary>
	public string getUserUniqId()
	{
		//User Not Login Game Center
		if(!GameCenterManager.IsPlayerAuthenticated)
		{
			// checkUserLogInStateToUpload and checkUserLogInStateToDownload require authentication
			// before calling uploadData or downloadData, so those paths don't receive this empty
			// result.
			return string.Empty;
		}
		
		//User Has Login GameCenter
		if(UserUniqId == string.Empty)
		{
			// Filled on the first authenticated call. This class never clears it, so later calls
			// return that first id.
			UserUniqId = GameCenterManager.Player.Id;
		}
		return UserUniqId;
	}

	/// <summary>
	/// Uploads the btn tapped.
	/// </summary>
	public void uploadBtnTapped()
	{
		// Only OnConfirm starts the login check and upload; cancel does nothing.
		SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("UPLOAD_DATA_HINT"), 901
		                                     , true
		                                     , SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel
		                                     , (c,d)=>{
						if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
						{
							//执行上传数据
							checkUserLogInStateToUpload();
							
						}
						else if(d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
						{

						}
					},"con");
	}

	/// <summary>
	/// Downloads the btn tapped.
	/// </summary>
	public void downloladBtnTapped()
	{
		// Only OnConfirm starts the login check and download; cancel does nothing.
		SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("DOWNLOAD_DATA_HINT"), 901
		                                     , true
		                                     , SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel
		                                     , (c,d)=>{
						if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
						{
							//执行下载数据
							checkUserLogInStateToDownload();
						}
						else if(d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
						{

						}
					},"con");
	}

	/// <summary>
	/// 上传数据
	/// </summary>
    public void uploadData()
	{
		UnityEngine.Debug.Log("uploadData");

		// The save string and PlayerPrefs values are read here, before the query starts, and the
		// continuations use these locals. Coin and gem are read later, inside the continuations.
		string data = GameDataEditor.GDEDataManager.GetSavedData();
		int firstTimePass100 = PlayerPrefs.GetInt("firstTimePass100",0);
		int firstTimePass500 = PlayerPrefs.GetInt("firstTimePass500",0);
		int tut_reborn = PlayerPrefs.GetInt("tut_reborn",0);
		int tut_ending = PlayerPrefs.GetInt("tut_ending",0);
		int JobsLockState = PlayerPrefs.GetInt("JobsLockState",0);
		int ForgeLockState = PlayerPrefs.GetInt("ForgeLockState",0);
		// Uses 12001 when the key has never been written, and that default is what gets uploaded.
		int mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress",12001);
		int tut_reborn_enter_congress = PlayerPrefs.GetInt("tut_reborn_enter_congress",0);

		UnityEngine.Debug.Log("GDEDATA:" + data);

		AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
							.WhereEqualTo("userName",getUserUniqId());
		try 
		{
				// There are three outcomes: a new gameData object when there is no collection or
				// no first record, an in-place update of an existing record, or the failure flag
				// if any step is cancelled or faulted.
				query.FindAsync().ContinueWith(t => {
					//call back   
					UnityEngine.Debug.Log("uploadData  result");
					if(t.IsCanceled || t.IsFaulted)
					{
						downloadDataFailFlag = true;
						return;
					}
					var todos =t.Result;
					UnityEngine.Debug.Log("uploadData result success");			
					if (todos != null)
					{
						UnityEngine.Debug.Log("uploadData exist");
						IEnumerator<AVObject> enumerator = todos.GetEnumerator();
						enumerator.MoveNext();
					
						AVObject todo = enumerator.Current;
						if (todo == null)
						{
							UnityEngine.Debug.Log("uploadData current data not exist ");
							// New record with the same twelve fields as the update branch. Only a
							// successful save sets uploadDataSuccessFlag.
							AVObject todo2 = new AVObject("gameData")
											{
												{ "userName",getUserUniqId() },
												{"coin",SDDataManager.Instance.GetCoin()},
												{"gem",SDDataManager.Instance.GetGem()},
												{"GDEData",data},
												{"firstTimePass100",firstTimePass100},
												{"firstTimePass500",firstTimePass500},
												{"tut_reborn",tut_reborn},
												{"tut_ending",tut_ending},
												{"JobsLockState",JobsLockState},
												{"ForgeLockState",ForgeLockState},
												{"mainMissionProgress",mainMissionProgress},
												{"tut_reborn_enter_congress",tut_reborn_enter_congress}
											};

							todo2.SaveAsync().ContinueWith(t2 => {
								if(t2.IsCanceled || t2.IsFaulted)
								{
									downloadDataFailFlag = true;
									return;
								}
								uploadDataSuccessFlag = true;
							});
						}
						else
						{
							UnityEngine.Debug.Log("uploadData current data exist ");
							// The existing record is saved once. In that save's continuation its
							// fields are overwritten with the captured values and saved again, and
							// only the second save decides success or failure.
							todo.SaveAsync().ContinueWith(t3 => {
								
								todo["userName"] = getUserUniqId();
								todo["coin"] = SDDataManager.Instance.GetCoin();
								todo["gem"] = SDDataManager.Instance.GetGem();
								todo["GDEData"] = data;
								todo["firstTimePass100"] = firstTimePass100;
								todo["firstTimePass500"] = firstTimePass500;
								todo["tut_reborn"] = tut_reborn;
								todo["tut_ending"] = tut_ending;
								todo["JobsLockState"] = JobsLockState;
								todo["ForgeLockState"] = ForgeLockState;
								todo["mainMissionProgress"] = mainMissionProgress;
								todo["tut_reborn_enter_congress"] = tut_reborn_enter_congress;
								
								todo.SaveAsync().ContinueWith(t4 => {
									if(t4.IsCanceled || t4.IsFaulted)
									{
										downloadDataFailFlag = true;
										return;
									}
									uploadDataSuccessFlag = true;
								});
							});
						}
					}
					else
					{
						UnityEngine.Debug.Log("uploadData not exist ");
						
						// Same record layout as the create branch above, used when the query
						// returns no collection.
						AVObject todo2 = new AVObject("gameData")
											{
												{ "userName",getUserUniqId() },
												{"coin",SDDataManager.Instance.GetCoin()},
												{"gem",SDDataManager.Instance.GetGem()},
												{"GDEData",data},
												{"firstTimePass100",firstTimePass100},
												{"firstTimePass500",firstTimePass500},
												{"tut_reborn",tut_reborn},
												{"tut_ending",tut_ending},
												{"JobsLockState",JobsLockState},
												{"ForgeLockState",ForgeLockState},
												{"mainMissionProgress",mainMissionProgress},
												{"tut_reborn_enter_congress",tut_reborn_enter_congress}
											};

						todo2.SaveAsync().ContinueWith(t5 => {
							if(t5.IsCanceled || t5.IsFaulted)
							{
								downloadDataFailFlag = true;
								return;
							}
							uploadDataSuccessFlag = true;
						});
					}
				});
		
		} catch (AVException) 
		{
			// This catches only exceptions thrown while starting the query. Failures inside the
			// task surface as IsCanceled or IsFaulted in the continuation.
			downloadDataFailFlag = true;
		}
	}

	/// <summary>
	/// Called from Update after uploadDataSuccessFlag is seen, so the popup is created on the main
	/// loop.
	/// </summary>
	public void popUploadSuccessMsg()
	{
		UnityEngine.Debug.Log("上传数据成功");
		popOutMsg(SDGameManager.T("UPLOAD_DATA_SUCCESS_HINT"));
	}

	/// <summary>
	/// 下载数据
	/// </summary>
	public void downloadData()
	{
		UnityEngine.Debug.Log("downloadData");

		AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
							.WhereEqualTo("userName",getUserUniqId());
		UnityEngine.Debug.Log("query 1" + query.ToString());

		try
		{
			// The continuation only reads the record; everything that writes local state is
			// deferred to Update through pendingMainThreadAction.
			query.FindAsync().ContinueWith(t => {
				//call back   
				UnityEngine.Debug.Log("query 2" + query.Condition);
				if(t.IsCanceled || t.IsFaulted)
				{
					UnityEngine.Debug.Log("download fail" + t);
					downloadDataFailFlag = true;
					return;
				}
				UnityEngine.Debug.Log("download result" + t.Result.ToString());
				var todos =t.Result;
				if (todos != null)
				{
					IEnumerator<AVObject> enumerator = todos.GetEnumerator();
					enumerator.MoveNext();
					AVObject todo = enumerator.Current;
					if (todo != null)
					{
						// Reads the same keys uploadData writes. The values are captured in the
						// closure below, and Update later passes them to savePlayerPrefsData.
						string GDEData = todo.Get<string>("GDEData");
						int firstTimePass100 = todo.Get<int>("firstTimePass100");
						int firstTimePass500 = todo.Get<int>("firstTimePass500");
						int tut_reborn = todo.Get<int>("tut_reborn");
						int tut_ending = todo.Get<int>("tut_ending");
						int JobsLockState = todo.Get<int>("JobsLockState");
						int ForgeLockState = todo.Get<int>("ForgeLockState");
						int mainMissionProgress = todo.Get<int>("mainMissionProgress");
						int tut_reborn_enter_congress = todo.Get<int>("tut_reborn_enter_congress");
						pendingMainThreadAction = () => savePlayerPrefsData(GDEData,firstTimePass100,firstTimePass500,tut_reborn,tut_ending,JobsLockState,ForgeLockState,mainMissionProgress,tut_reborn_enter_congress);
					}
					else
					{
						// A query that succeeds but has no first record for this user counts as a
						// failure.
						downloadDataFailFlag = true;
					}
				}
				else
				{
					downloadDataFailFlag = true;
				}
			});


		} catch (AVException) 
		{
			downloadDataFailFlag = true;
		}
	}

	/// <summary>
	/// Called from Update when downloadDataFailFlag is set. It shows the same OP_FAIL text for
	/// upload and download failures.
	/// </summary>
	public void popOutFailMsg()
	{
		UnityEngine.Debug.Log("操作失败");
		popOutMsg(SDGameManager.T("OP_FAIL"));
	}

	/// <summary>
	/// Saves the player prefs data.
	/// </summary>
	public void savePlayerPrefsData(string GDEData
								,int firstTimePass100
								,int firstTimePass500
								,int tut_reborn
								,int tut_ending
								,int JobsLockState
								,int ForgeLockState
								,int mainMissionProgress
								,int tut_reborn_enter_congress)
	{
		// Replaces the local GDE data with the downloaded string, then overwrites each PlayerPrefs
		// key that uploadData sends.
		GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);

		PlayerPrefs.SetInt("firstTimePass100",firstTimePass100);
		PlayerPrefs.SetInt("firstTimePass500",firstTimePass500);
		PlayerPrefs.SetInt("tut_reborn",tut_reborn);
		PlayerPrefs.SetInt("tut_ending",tut_ending);
		PlayerPrefs.SetInt("JobsLockState",JobsLockState);
		PlayerPrefs.SetInt("ForgeLockState",ForgeLockState);
		PlayerPrefs.SetInt("mainMissionProgress",mainMissionProgress);
		PlayerPrefs.SetInt("tut_reborn_enter_congress",tut_reborn_enter_congress);

		string theMsg = SDGameManager.T("DOWNLOAD_DATA_SUCCESS_HINT");

		// Confirming this popup quits the application.
		SLPopoutController.CreatePopoutAlert(string.Empty, theMsg, 901
		                                     , true
		                                     , SLPopoutController.PopoutWindowAlertType.ConfrimMessage
		                                     , (c,d)=>{
						if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
						{
							Application.Quit();
						}
					},string.Empty);
	}

	public void DEBUG_SAVE_GDEData()
	{
		string GDEData = string.Empty;
		GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);
	}

	/// <summary>
	/// 第一次使用LeanCloud,需要注册
	/// </summary>
	public void registerUser()
	{
		UnityEngine.Debug.Log("registerUser");

		String username = getUserUniqId();
		// Guid format "N" gives 32 hex digits with no hyphens, a random password that this class
		// does not keep.
		String password = Guid.NewGuid().ToString("N");
		// The username and the email are both the Game Center id.
		String email = getUserUniqId();

		AVUser user = new AVUser();
		user.Username = username;
		user.Password = password;
		user.Email = email;
		user.SignUpAsync().ContinueWith(t =>
		{
			string objectId = user.ObjectId;
			return;
		});
	}

	public void checkUserLogInStateToUpload()
	{
		UnityEngine.Debug.Log("checkUserLogInStateToUpload");
		// Without Game Center login the user only gets a message, and no cloud call is made.
		if(!GameCenterManager.IsPlayerAuthenticated)
		{
			popOutMsg(SDGameManager.T("NOT_LOGIN_GAME_CENTER"));
		}
		else
		{
			//user has login game center
			uploadData();
		}
	}

	public void checkUserLogInStateToDownload()
	{
		UnityEngine.Debug.Log("checkUserLogInStateToDownload");
		// Same gate as the upload path: downloadData is only reached while the player is
		// authenticated.
		if(!GameCenterManager.IsPlayerAuthenticated)
		{
			popOutMsg(SDGameManager.T("NOT_LOGIN_GAME_CENTER"));
		}
		else
		{
			downloadData();
		}
	}

	public void deliveryGiftToAllUser()
	{

	}

	/// <summary>
	/// Pops the out message.
	/// </summary>
	/// <param name="msg">Message.</param>
	public void popOutMsg(string msg)
	{
		string theMsg = msg;
		// Message-only popup with no callback, used for the login notice and for the success and
		// failure notices.
		SLPopoutController.CreatePopoutAlert(string.Empty, theMsg, 901
		                                     , true
		                                     , SLPopoutController.PopoutWindowAlertType.ConfrimMessage
		                                     , null,string.Empty);
	}
}
