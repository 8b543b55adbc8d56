/*
 * Backs up and restores the player's progress to a LeanCloud "gameData" record keyed by the Google
 * Play user id, and drives the settings-tab and account UI around it. Upload asks for
 * confirmation, checks sign-in, then queries the record and either creates it or updates it.
 * Download is two requests: first the record's update time is looked up and shown for
 * confirmation, then the record is fetched again and written into local storage. The query and
 * save continuations only set private flags or store the fetched object, and Update polls those
 * flags each frame to hide the loading panel, show popups and write the data. The loading panel is
 * shown before each request and hidden either by Update or by a 30-second timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;
using LeanCloud;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;

public class RTSaveManager : MonoBehaviour
{

    /// <summary>
    /// Cache of the last id returned by getUserUniqId; it is rewritten on every call.
    /// </summary>
    public string UserUniqId="";
    /// <summary>
    /// Raised by the upload save continuations on success; Update clears it and shows the upload
    /// success popup.
    /// </summary>
    private bool uploadDataSuccessFlag;
    /// <summary>
    /// Shared failure flag, raised by failed queries or saves in both the upload and download paths
    /// and when a download finds no record; Update turns it into the OP_FAIL popup.
    /// </summary>
    private bool downloadDataFailFlag;
    /// <summary>
    /// Raised when a cloud update time is available, either freshly read or already cached; Update
    /// then shows the overwrite confirmation.
    /// </summary>
    private bool getLastUploadTimeSuccess;
    /// <summary>
    /// Raised when no cloud record or time could be read; Update then shows the no-cloud-save
    /// popup.
    /// </summary>
    private bool getLastUploadTimeFail;
    /// <summary>
    /// Text of the cloud record's UpdatedAt. While non-empty, checkLastUploadDataTime reuses it
    /// instead of querying, and nothing here resets it.
    /// </summary>
    public string lastUploadTime="";

    /// <summary>
    /// Raised by downloadData together with gameDataFetched once a record is found; Update then
    /// copies the record's fields into local storage.
    /// </summary>
    private bool savingData;
    private AVObject gameDataFetched;

    public Transform loginBtn;
    public Transform accountBtn;
    public Text accountText;
    public Transform loadingPanel;

    public Image basicSettingImg;
    public Image accountSettingImg;
    /// <summary>
    /// At least two sprites are needed: indexes 0 and 1 are swapped between the two tab images by
    /// refreshSavePanelState.
    /// </summary>
    public Sprite[] btSprites;

    public Transform savePanel;
    /// <summary>
    /// Chooses the active settings tab; false (the default) shows the basic tab with the save panel
    /// hidden.
    /// </summary>
    private bool showSavePanel;

    /// <summary>
    /// Clears the upload and failure flags, then syncs the login buttons and the tab visuals with
    /// the current state.
    /// </summary>
    void Start()
    {
            // 初始化
            uploadDataSuccessFlag =false;
            downloadDataFailFlag =false;
            checkUserLogInState();
            refreshSavePanelState();

    }

    /// <summary>
    /// Example: with showSavePanel true the save panel is shown, the basic tab gets btSprites[0]
    /// and the account tab btSprites[1]; with false the panel hides and the two sprites swap.
    /// </summary>
    public void refreshSavePanelState(){
        if(showSavePanel){
            savePanel.gameObject.SetActive(true);
            basicSettingImg.sprite=btSprites[0];
            accountSettingImg.sprite=btSprites[1];
        }else{
            savePanel.gameObject.SetActive(false);
            basicSettingImg.sprite=btSprites[1];
            accountSettingImg.sprite=btSprites[0];
        }
    }

    /// <summary>
    /// Both tab handlers set the flag before refreshing, and they also recheck sign-in so the
    /// account text stays current.
    /// </summary>
    public void basicSettingBtnTapped(){
        showSavePanel=false;
        refreshSavePanelState();
        checkUserLogInState();
    }
    public void accountSettingBtnTapped(){
        showSavePanel=true;
        refreshSavePanelState();
        checkUserLogInState();
    }

    /// <summary>
    /// Shows either the login button, or the account button together with the user id; it is called
    /// after every login, logout and tab change.
    /// </summary>
    public void checkUserLogInState(){
        if(isPlayerLogin()){
            loginBtn.gameObject.SetActive(false);
            accountBtn.gameObject.SetActive(true);
            accountText.text=getUserUniqId();
        }else{
            loginBtn.gameObject.SetActive(true);
            accountBtn.gameObject.SetActive(false);
        }
    }

    public bool isPlayerLogin()
    {
        return Social.localUser.authenticated;
    }

    public void login(){
           // Authenticate reports back through HandleAction, so the immediate refresh reflects the
           // state before that callback, and HandleAction refreshes again on success.
           Social.localUser.Authenticate(HandleAction);
           checkUserLogInState();
    }

    void HandleAction(bool success)
    {
        // Only success is handled; after a failure the UI keeps showing the login button from the
        // earlier check.
        if (success)
        {
            Debug.Log("Pelnolix Google Play Login Success.");
            checkUserLogInState();
        }
    }

    public void loginBtnTapped(){
        login();
    }

    public void logoutBtnTapped(){

        // Sign-out happens only when the player confirms this popup, and the login buttons are
        // refreshed afterwards.
        SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("是否登出GOOGLE PLAY？"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                    checkUserLogInState();
                }
            }, "con");


    }

    /// <summary>
    /// Produces one of the two time flags for the download flow. With a cached lastUploadTime it
    /// raises the success flag at once. Otherwise, when signed in, it queries gameData for a record
    /// whose userName equals the user id and reads the first match's UpdatedAt. When signed out
    /// with nothing cached, no flag is raised and the loading panel waits for its timeout.
    /// </summary>
    public void checkLastUploadDataTime(){
        if(lastUploadTime==string.Empty){
                    if(isPlayerLogin()){
                        AVQuery<AVObject> query=new AVQuery<AVObject>("gameData").WhereEqualTo("userName",getUserUniqId());
                        try{
                        query.FindAsync().ContinueWith(delegate(Task<IEnumerable<AVObject>> t)
                            {
                                Debug.Log("checkLastUploadDataTime  result");
                                // A cancelled or faulted query raises no flag here, so the loading
                                // panel stays up until the 30-second timeout set in showLoading.
                                if (t.IsCanceled || t.IsFaulted)
                                {
                                    return;
                                }
                                else
                                {
                                    IEnumerable<AVObject> result = t.Result;
                                    Debug.Log("checkLastUploadDataTime result success");

                                    if(result!=null){
                                        Debug.Log("checkLastUploadData exist");
                                        IEnumerator<AVObject> enumerator = result.GetEnumerator();
                                        // The return value of MoveNext is not checked; a null
                                        // Current is what the code treats as an empty result,
                                        // leading to the no-cloud-save popup.
                                        enumerator.MoveNext();
                                        AVObject gameData = enumerator.Current;
                                        if(gameData==null){
                                            Debug.Log("checkLastUploadDataTime current data not exist ");
                                            getLastUploadTimeFail=true;

                                        }else{
                                            Debug.Log("checkLastUploadDataTime current data exist ");
                                            try{
                                                // This text becomes the time shown by
                                                // createGetDownloadTimePopout.
                                                lastUploadTime=gameData.UpdatedAt.ToString();
                                                getLastUploadTimeSuccess=true;
                                            }catch(AVException avException){
                                                Debug.Log("avException"+avException);
                                                getLastUploadTimeFail=true;
                                            }

                                        }


                                    }else{//没有找到数据
                                        Debug.Log("uploadData not exist ");
                                        getLastUploadTimeFail=true;

                                        }


                                    }
                            });
                        }catch(AVException avException){
                            Debug.Log("avException"+avException);
                            getLastUploadTimeFail=true;

                        }
                    }
        }else{
            getLastUploadTimeSuccess=true;
        }
    }

    /**
    验证是否登入
    **/
    public   void checkUserLogInStateToUpload(){
        Debug.Log("checkUserLogInStateToUpload");
        // When signed out, the NOT_LOGIN popup is shown and no loading panel is opened.
        if(!isPlayerLogin()){

            popOutMsg(SDGameManager.T("NOT_LOGIN"));

            return;
        }
        // The loading panel is shown before the request so that Update can hide it when a result
        // flag arrives.
        showLoading();
        uploadData();
    }

    /**
    验证是否登入
    **/
    public   void checkUserLogInStateToDownload(){
        // There is no sign-in check on this path; it is reached from the overwrite confirmation in
        // createGetDownloadTimePopout, after downloladBtnTapped has already checked sign-in.
        Debug.Log("checkUserLogInStateToDownload");

        showLoading();

        downloadData();

    }

    /// <summary>
    /// Handles at most one flag per frame, in this order: upload success, failure, time found, time
    /// missing, downloaded data. A flag raised while another is pending waits for a later frame,
    /// and each branch clears its own flag so its popup appears once.
    /// </summary>
    void Update()
    {
        if(uploadDataSuccessFlag){
            hideLoading();
            uploadDataSuccessFlag=false;
            popUploadSuccessMsg();
        }else   if(downloadDataFailFlag){
            hideLoading();
            downloadDataFailFlag=false;
            popOutFailMsg();
        }else if(getLastUploadTimeSuccess){
            hideLoading();
            getLastUploadTimeSuccess=false;
            createGetDownloadTimePopout();
        }else if(getLastUploadTimeFail){
            hideLoading();
            getLastUploadTimeFail=false;

            createNoDownloadTimePopout();
        }else if(savingData){
        //提示以重启


            savingData=false;

            //如果是查询用户数据成功时启动
            if (gameDataFetched != null){

                // The fields are read under the same names that uploadData writes, then handed to
                // savePlayerPrefsData.
                string GDEData=gameDataFetched.Get<string>("GDEData");
                int firstTimePass100=gameDataFetched.Get<int>("firstTimePass100");
                int firstTimePass500=gameDataFetched.Get<int>("firstTimePass500");
                int tut_reborn=gameDataFetched.Get<int>("tut_reborn");
                int tut_ending =gameDataFetched.Get<int>("tut_ending");


                int JobsLockState = gameDataFetched.Get<int>("JobsLockState");
                int ForgeLockState = gameDataFetched.Get<int>("ForgeLockState");
                int mainMissionProgress = gameDataFetched.Get<int>("mainMissionProgress");
                int tut_reborn_enter_congress = gameDataFetched.Get<int>("tut_reborn_enter_congress");

                savePlayerPrefsData(GDEData,firstTimePass100,firstTimePass500,tut_reborn,tut_ending,JobsLockState,ForgeLockState,mainMissionProgress,tut_reborn_enter_congress);
            }

        }

    }

    /**
    没有找到下载记录
    **/
    public void createNoDownloadTimePopout(){
        SLPopoutController.CreatePopoutAlert("没有找到网络存档", SDGameManager.T("如果需要更换设备，请在旧设备登入账号后保存，再在新设备上登入同样账号并执行下载"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
                // Confirming and cancelling both just close the popup.
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                }

            }, "con");
    }

    /**
    提示下载前会被覆盖的时间
    **/
    public void createGetDownloadTimePopout(){



        // lastUploadTime fills the {0} placeholder, and confirming starts the actual download.
        SLPopoutController.CreatePopoutAlert(string.Empty, string.Format(SDGameManager.T("云端存档时间为:{0}请确认存档的时间及目前登陆的账号")+"\n"+"是否覆盖本地存档？",lastUploadTime), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    checkUserLogInStateToDownload();

                }

            }, "con");
    }

    /**
    获得用户唯一Id
    **/
    public   string getUserUniqId(){
        // The Social local user id is the key: it fills the userName column used by every gameData
        // query, and it becomes both the username and the email in registerUser.
        UserUniqId=Social.localUser.id;


        return UserUniqId;
    }

    public void uploadBtnTapped(){
        // The upload starts only after the player confirms the UPLOAD_DATA_HINT popup.
        SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("UPLOAD_DATA_HINT"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    checkUserLogInStateToUpload();
                }

            }, "con");
    }

    /// <summary>
    /// Download is two-step: this only fetches the cloud record's time, and Update then shows a
    /// confirmation popup whose confirm button calls downloadData.
    /// </summary>
    public void downloladBtnTapped(){//如果有登入一律開啟云端拉取介面
        if(!isPlayerLogin()){
            popOutMsg(SDGameManager.T("NOT_LOGIN"));
            return;
        }
        showLoading();
        checkLastUploadDataTime();

    }


    /**
    开始上传游戏信息
    **/
    public   void uploadData(){
        // Local values are read here, before the query starts. mainMissionProgress defaults to
        // 12001 when its key is missing, and the other PlayerPrefs ints default to 0.
        Debug.Log("uploadData");
        //convert all items into strings
        string GDEData =GameDataEditor.GDEDataManager.GetSavedData();

        //PlayerPrefs
        int firstTimePass100=UnityEngine.PlayerPrefs.GetInt("firstTimePass100",0);
        int firstTimePass500=UnityEngine.PlayerPrefs.GetInt("firstTimePass500",0);
        int tut_reborn=UnityEngine.PlayerPrefs.GetInt("tut_reborn",0);
        int tut_ending =UnityEngine.PlayerPrefs.GetInt("tut_ending",0);


        int JobsLockState = UnityEngine.PlayerPrefs.GetInt("JobsLockState",0);
        int ForgeLockState = UnityEngine.PlayerPrefs.GetInt("ForgeLockState",0);
        int mainMissionProgress = UnityEngine.PlayerPrefs.GetInt("mainMissionProgress",12001);
        int tut_reborn_enter_congress = UnityEngine.PlayerPrefs.GetInt("tut_reborn_enter_congress",0);


        Debug.Log("GDEDATA:"+GDEData);

        //如果有找到记录就执行更新
        AVQuery<AVObject> query=new AVQuery<AVObject>("gameData").WhereEqualTo("userName",getUserUniqId());
        try{
        query.FindAsync().ContinueWith(delegate(Task<IEnumerable<AVObject>> t)
            {
                    Debug.Log("uploadData  result");
                if (t.IsCanceled || t.IsFaulted)
                {
                    // Upload failures share the download failure flag, so Update shows the same
                    // OP_FAIL popup for both.
                    downloadDataFailFlag=true;

                    return;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;
                    Debug.Log("uploadData result success");

                    if(result!=null){
                        Debug.Log("uploadData exist");
                        IEnumerator<AVObject> enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;
                        // When there is no matching record, a new gameData object is built with
                        // every field, including coin and gem, and then saved.
                        if(gameData==null){
                            Debug.Log("uploadData current data not exist ");
                             AVObject newGameData=new AVObject("gameData");
                            newGameData.Add("userName", getUserUniqId());
                            newGameData.Add("coin", SDDataManager.Instance.GetCoin());
                            newGameData.Add("gem", SDDataManager.Instance.GetGem());
                            newGameData.Add("GDEData", GDEData);
                            newGameData.Add("firstTimePass100", firstTimePass100);
                            newGameData.Add("firstTimePass500", firstTimePass500);
                            newGameData.Add("tut_reborn", tut_reborn);
                            newGameData.Add("tut_ending", tut_ending);
                            newGameData.Add("JobsLockState", JobsLockState);
                            newGameData.Add("ForgeLockState", ForgeLockState);
                            newGameData.Add("mainMissionProgress", mainMissionProgress);
                            newGameData.Add("tut_reborn_enter_congress", tut_reborn_enter_congress);

                            // The success flag is raised only when the save completed; otherwise
                            // the failure flag is raised.
                            newGameData.SaveAsync().ContinueWith(t2=>{
                                    if (t2.IsCanceled || t2.IsFaulted)
                                    {
                                        downloadDataFailFlag=true;
                                    }
                                    else
                                    {
                                        uploadDataSuccessFlag=true;
                                    }
                            });


                        }else{
                            Debug.Log("uploadData current data exist ");
                            // For an existing record, the object is first saved as fetched. In
                            // that save's continuation the fields are assigned and the object is
                            // saved again, and only the second save's outcome sets a flag.
                            gameData.SaveAsync().ContinueWith(t3=>{
                                        gameData["userName"] = getUserUniqId();
                                        gameData["coin"] = SDDataManager.Instance.GetCoin();
                                        gameData["gem"] =  SDDataManager.Instance.GetGem();
                                        gameData["GDEData"] = GDEData;
                                        gameData["firstTimePass100"] = firstTimePass100;
                                        gameData["firstTimePass500"] = firstTimePass500;
                                        gameData["tut_reborn"] = tut_reborn;
                                        gameData["tut_ending"] = tut_ending;
                                        gameData["JobsLockState"] = JobsLockState;
                                        gameData["ForgeLockState"] = ForgeLockState;
                                        gameData["mainMissionProgress"] = mainMissionProgress;
                                        gameData["tut_reborn_enter_congress"] = tut_reborn_enter_congress;

                                        gameData.SaveAsync().ContinueWith(t4=>{
                                            if (t4.IsCanceled || t4.IsFaulted)
                                            {
                                                downloadDataFailFlag=true;
                                            }
                                            else
                                            {
                                                uploadDataSuccessFlag=true;
                                            }
                                        });
                            });

                        }

                    }else{//没有找到数据 需要新建

                        // A null result takes the same create path as an empty one.
                        Debug.Log("uploadData not exist ");
                        AVObject newGameData=new AVObject("gameData");
                        newGameData.Add("userName", getUserUniqId());
                        newGameData.Add("coin", SDDataManager.Instance.GetCoin());
                        newGameData.Add("gem",SDDataManager.Instance.GetGem());
                        newGameData.Add("GDEData", GDEData);
                        newGameData.Add("firstTimePass100", firstTimePass100);
                        newGameData.Add("firstTimePass500", firstTimePass500);
                        newGameData.Add("tut_reborn", tut_reborn);
                        newGameData.Add("tut_ending", tut_ending);
                        newGameData.Add("JobsLockState", JobsLockState);
                        newGameData.Add("ForgeLockState", ForgeLockState);
                        newGameData.Add("mainMissionProgress", mainMissionProgress);
                        newGameData.Add("tut_reborn_enter_congress", tut_reborn_enter_congress);
                         newGameData.SaveAsync().ContinueWith(t5=>{
                             if (t5.IsCanceled || t5.IsFaulted)
                             {
                                 downloadDataFailFlag=true;
                             }
                             else
                             {
                                 uploadDataSuccessFlag=true;
                             }
                         });

                        }


                    }
            });
        }catch(AVException){
            // This catches exceptions thrown while starting the query; in-task failures go through
            // the IsFaulted checks above.
            downloadDataFailFlag=true;
        }
    }

    /**
    弹出上传数据成功
    **/
    public void popUploadSuccessMsg(){
        Debug.Log("上传数据成功");
        popOutMsg(SDGameManager.T("UPLOAD_DATA_SUCCESS_HINT"));
    }

    //获取数据
    public   void downloadData(){
        // Fetches the first gameData record for the current user. On success it stores the object
        // and raises savingData, leaving the local writes to Update. A missing record, a null
        // result or a failed query all raise the failure flag.
        Debug.Log("downloadData");
        //load our profile object back from Cloud
        AVQuery<AVObject> query=new AVQuery<AVObject>("gameData").WhereEqualTo("userName",getUserUniqId());

        Debug.Log("query 1"+query.ToString());
        try{
            query.FindAsync().ContinueWith(delegate(Task<IEnumerable<AVObject>> t)
            {
                Debug.Log("query 2"+query.Condition);
                if (t.IsCanceled || t.IsFaulted)
                {
                    Debug.Log("download fail"+t);
                    downloadDataFailFlag=true;
                    return;
                }
                else
                {
                    Debug.Log("download result"+t.Result);
                    IEnumerable<AVObject> result = t.Result;

                    if(result!=null){
                        IEnumerator<AVObject> enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject firstObject = enumerator.Current;

                        if(firstObject!=null){
                            //把現有的資訊覆蓋掉
                            gameDataFetched=firstObject;

                        // gameDataFetched is assigned before savingData is raised, so that Update
                        // finds the object when it sees the flag.
                        savingData=true;
                        }else{
                            //没有找到数据

                        downloadDataFailFlag=true;

                        }


                    }else{
                        //没有找到数据

                        downloadDataFailFlag=true;

                    }


            }

        });
        }catch(AVException){
            downloadDataFailFlag=true;
        }

    }

    public void popOutFailMsg(){
        Debug.Log("操作失败");
        // OP_FAIL is the single message used for every failed upload or download.
        popOutMsg(SDGameManager.T("OP_FAIL"));
    }

    /// <summary>
    /// Overwrites local game data: the GDE string goes through SaveByLeanCloudDData, and each int
    /// goes into PlayerPrefs under the same key it was uploaded with. The closing popup quits the
    /// application once the player confirms it.
    /// </summary>
    public void savePlayerPrefsData(string GDEData,int firstTimePass100,int firstTimePass500,int tut_reborn,int tut_ending
                                    ,int JobsLockState,int ForgeLockState,int mainMissionProgress,int tut_reborn_enter_congress
                                    ){
        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);

                UnityEngine.PlayerPrefs.SetInt("firstTimePass100",firstTimePass100);
                UnityEngine.PlayerPrefs.SetInt("firstTimePass500",firstTimePass500);
                UnityEngine.PlayerPrefs.SetInt("tut_reborn",tut_reborn);
                UnityEngine.PlayerPrefs.SetInt("tut_ending",tut_ending);


                UnityEngine.PlayerPrefs.SetInt("JobsLockState",JobsLockState);
                UnityEngine.PlayerPrefs.SetInt("ForgeLockState",ForgeLockState);
                UnityEngine.PlayerPrefs.SetInt("mainMissionProgress",mainMissionProgress);
                UnityEngine.PlayerPrefs.SetInt("tut_reborn_enter_congress",tut_reborn_enter_congress);



                string title =string.Empty;
                string msg = SDGameManager.T("DOWNLOAD_DATA_SUCCESS_HINT");
                SLPopoutController.CreatePopoutAlert(title, msg, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
                        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                        {

                             Application.Quit();
                        }
                    }, string.Empty);

    }

    public void DEBUG_SAVE_GDEData(){

        // Passes an empty string to the same GDE save call that is used for restores.
        string GDEData =string.Empty;

        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);
    }

    /// <summary>
    /// Signs up a LeanCloud user whose username and email are both the Social user id, with a
    /// random 32-character hexadecimal password taken from Guid format "N". The continuation only
    /// reads the new ObjectId into a local variable.
    /// </summary>
    public void registerUser(){
          Debug.Log("registerUser");
         String username =getUserUniqId();
          String password = Guid.NewGuid().ToString("N");
         String email = getUserUniqId();
         AVUser user = new AVUser();
         user.Username = username;
         user.Password = password;
         user.Email=email;

         user.SignUpAsync().ContinueWith(t=>{
             String uid = user.ObjectId;
         });
    }



    /**
    弹出读取图片中
    **/
    public void showLoading(){
        loadingPanel.gameObject.SetActive(true);
        // Schedules hideLoading after 30 seconds, as a fallback for requests that never raise a
        // flag; hiding the panel from Update does not cancel this scheduled call.
        Invoke("hideLoading",30f);
    }

    /**
    结束读取图片中
    **/
    public void hideLoading(){
        loadingPanel.gameObject.SetActive(false);
    }


    /**
    弹出讯息
    */
   public void popOutMsg(string msg){
        string title =string.Empty;
       // The popup is passed no callback, so its button only dismisses it.
       SLPopoutController.CreatePopoutAlert(title, msg, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);

   }
}
