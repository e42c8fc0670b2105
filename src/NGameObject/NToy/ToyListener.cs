/*
 * Bridges the game to the NPAccount SDK: it starts the SDK, sends login, user info, banner, plate,
 * push, permission and game-platform requests, and handles every callback the SDK sends back.
 * EnterToy must run first, because it is the only place that sets the account field that most
 * request methods call through. Results come back through OnResult, which updates shared login
 * state (LoginID, AccountNo, Auth, LoginType, UseGPGS, the SNS flags) and reports to the ToyFacade
 * in most cases. The runtime-permission path runs RequestRuntimePermission, then
 * OnRequestPermissionsResult or the polling coroutine, and ends in OnPermissionGranted, which may
 * start a game-platform connection. PlayerPrefs keeps the permission retry count and the
 * game-platform opt-in between sessions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NPA;
using SimpleJSON;

using NGameObject.NObject;

namespace NGameObject.NToy
{
    /// <summary>
    /// Toy 리스너
    /// </summary>
    public class ToyListener : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPGCMListener, INPBannerListener, INPEndingBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
    {
        #region Preview Option
        public Vector2 scrollPositionForAPIButton = Vector2.zero;
        public Vector2 scrollPositionForUserList = Vector2.zero;

        public string msglogin;

        /// <summary>
        /// Cell size for rectForButton, set from the screen size in EnterToy; both stay 0 until
        /// EnterToy has run.
        /// </summary>
        float apiButtonWidth;
        float apiButtonHeight;

        public int viewMode;

        NPAccount account;

        public int hasNext;

        bool showConsole;

        ToyConsole console;

        #region Social NetWork Connect
        bool bFBConnect;
        bool bGPConnect;
        bool bTWConnect;
        #endregion

        #endregion

        /// <summary>
        /// Holds at most one action to run after a game-platform connection succeeds. It is set by
        /// ShowAchievement and StartRecord, run by the ConnectGamePlatform branch of OnResult, and
        /// cleared there whatever the outcome, so a deferred action runs at most once.
        /// </summary>
        System.Action GameCenterConnectionCallback;

        #region Gameder SenderID
        /// <summary>
        /// Gameder에서 발급받은 Sender ID 값을 넣어주어야 합니다.
        /// </summary>
        public string SENDER_ID = "YOUR_GCM_SENDER_ID";
        #endregion

        #region RuntimeMemory
        /// <summary>
        /// A single shared instance, so its PlateGroupCode holds whichever group the latest
        /// ShowBannerPlate call passed.
        /// </summary>
        BannerListener bannerListener = new BannerListener();

        /// <summary>
        /// Shared by every handler in this class and overwritten by each one, so it only holds the
        /// latest callback text. The GetUserInfo branch appends to it instead of replacing it.
        /// </summary>
        public static string msg = string.Empty;

        /// <summary>
        /// Static and shared by all instances. It is set from memType when GetUserInfo succeeds,
        /// and reset to guest by Logout before the logout request goes out.
        /// </summary>
        public static NPLoginType LoginType = NPLoginType.NPLoginTypeGuest;

        /// <summary>
        /// NPA 계정의 인증코드 (NPA Code)
        /// </summary>
        public static string CurrentNPACode { get { return Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.LoginID; } }
        /// <summary>
        /// NPS 사용자 계정(NPS No) 
        /// </summary>
        public static string CurrentNPSNCode { get { return Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.AccountNo; } }

        /// <summary>
        /// Set to false by UserInfo before each request and to true only when the GetUserInfo
        /// result has error code 0. Callers can poll it to see whether the latest request finished
        /// successfully.
        /// </summary>
        public bool SuccessNPRequestTypeGetUserInfo { get; private set; }


        /// <summary>
        /// 로그인 계정 ID --> NPA코드 , 로그인 인증에서 획득한 NPA코드가 LoginID에 저장
        /// </summary>
        public string LoginID { get; private set; }
        /// <summary>
        /// 사용자 계정(NPS) -->NPS ID, 로그인 성공후 NPS 에서 발급한 계정 ID가 AccountNo에 수신
        /// </summary>
        public string AccountNo { get; private set; }
        /// <summary>
        /// 인증 토큰 정보 , NPA서버로 부터 받은 토큰 정보 Auth에 수신
        /// </summary>
        public string Auth { get; private set; }
        /// <summary>
        /// 메신저에 연동될 닉네임
        /// </summary>
        public string NexonSN { get; private set; }

        /// <summary>
        /// The initial 1 is replaced in EnterToy with the stored value, whose default is 0. A 0
        /// count makes RequestRuntimePermission skip the ShouldShowRequestPermission check on the
        /// first attempt.
        /// </summary>
        int permissionRequestCount = 1;
        public int PermissionRequestCount
        {
            get
            {
                return permissionRequestCount;
            }
            // Writes to PlayerPrefs only when the value changes, so assigning the current value
            // costs no disk write. For example, a stored 0 loaded over the initial 1 is written
            // back once.
            set
            {
                if (permissionRequestCount != value)
                {
                    permissionRequestCount = value;
                    PlayerPrefs.SetInt("PermissiongRequestCount", permissionRequestCount);
                    PlayerPrefs.Save();    
                }
            }
        }

        /// <summary>
        /// Nonzero allows automatic and explicit game-platform connections, and 0 blocks
        /// ConnectGamePlatform. OnResult and ShowAchievement/StartRecord flip it, and it is saved
        /// to PlayerPrefs so the choice persists across sessions.
        /// </summary>
        int useGPGS = 1;
        public int UseGPGS
        {
            get { return useGPGS; }
            set
            {
                if(useGPGS != value)
                {
                    useGPGS = value;
                    Debug.Log("GPGS set " + useGPGS);
                    PlayerPrefs.SetInt("GPGS", useGPGS);
                    PlayerPrefs.Save();         
                }   
            }
        }
        #endregion
        #region Runtime Permission
        /// <summary>
        /// Set once the permission is already granted or the user has been sent to the settings
        /// popup. After that, RequestRuntimePermission returns early.
        /// </summary>
        public bool stopRuntimePermissionRequest = false;
        #endregion    

        #region NP 이벤트 처리 함수
        /// <summary>
        /// NPA 엔젠진 시작 함수
        /// </summary>
        public void EnterToy()
        {
            // Grid cells are half the screen wide and 8% of its height. On a 1080x1920 screen that
            // gives 540 x 153.6.
            apiButtonWidth = (Screen.width * 0.5f);
            apiButtonHeight = (Screen.height * 0.08f);

            // Saved settings are loaded before any SDK call, so the callbacks that follow see the
            // persisted permission count and game-platform opt-in.
            PermissionRequestCount = PlayerPrefs.GetInt("PermissiongRequestCount",0);
            UseGPGS = PlayerPrefs.GetInt("GPGS",1);
            Debug.Log("GPGS load : " + UseGPGS);
            account = NPAccount.Instance;
            account.setLocale(NPLocale.KO_KR);
            // pushInit is called before EnterToy. It is called again on each successful login in
            // OnResult.
            account.pushInit(this, SENDER_ID);
            account.EnterToy(this);

           
        }

        /// <summary>
        /// Maps a grid cell to screen pixels. For example, cellX 1 and cellY 2 on a 1080x1920
        /// screen gives Rect(540, 307.2, 540, 153.6).
        /// </summary>
        Rect rectForButton(int cellX, int cellY)
        {
            return new Rect(apiButtonWidth * cellX, apiButtonHeight * cellY, apiButtonWidth, apiButtonHeight);
        }
        /// <summary>
        /// SNS Push 플레이트 스크린 초기화 함수,인게임에서 Notice버튼으로 사용
        /// </summary>
        public void ShowPushSnsPlate()
        {
            NPCSInfo npCSinfo = new NPCSInfo();
            // Starts with the numeric group index of the connected channel. If the server-name
            // table has an entry for that index, the index is replaced with the localized server
            // name.
            string serverGroup = Logic.Static.Entity.GameServer.ConnectedChannel.Group.Index.ToString();

            ClientLogic.Table.NFlyweight.NServerName.ServerName.Flyweight serverName = ClientLogic.Table.NFlyweight.NServerName.ServerName.Static.Instance.Container.SearchIndex(Logic.Static.Entity.GameServer.ConnectedChannel.Group.Index);
            if (serverName != null)
            {
                serverGroup = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverName.ServerName.Value);
            }
            npCSinfo["NPACode"] = CurrentNPACode;
            npCSinfo["GameServer"] = serverGroup;
            npCSinfo["ChracterName"] = Logic.Static.Entity.User.Property.Player.CharName;
            npCSinfo["GameVersion"] = ClientLogic.NXml.Config.Version;
            npCSinfo["Market"] = ClientLogic.NXml.Config.Platform;



            // Group 0 is passed. Otherwise this builds the same customer-service info as
            // ShowPlate.
            account.ShowPlate(0, npCSinfo, this);

        }
        #region API Function
        /// <summary>
        /// 게스트 계정 인지 확인 함수
        /// </summary>
        public bool IsGuest()
        {
            // Reads the static LoginType. That value only changes when GetUserInfo succeeds or
            // Logout runs, so right after a login call this still reflects the previous state.
            if (LoginType == NPLoginType.NPLoginTypeGuest)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 사용자 정보 요청 해상 함수
        /// </summary>
        public void UserInfo()
        {
            SuccessNPRequestTypeGetUserInfo = false;
            // The result arrives later in OnResult under NPRequestTypeGetUserInfo, which fills
            // LoginID, AccountNo, Auth and NexonSN.
            account.GetUserInfo(this);
        }
        /// <summary>
        /// 로그인 함수
        /// </summary>
        public void Login()
        {
            // The SDK picks the login method here. Every login variant comes back in OnResult and
            // is reported to the facade as NPRequestTypeLogin.
            account.Login(this);
        }
        /// <summary>
        /// 게스트 로그인 함수
        /// </summary>
        public void GuestLogin()
        {
            account.Login(NPLoginType.NPLoginTypeGuest, this);
        }
        /// <summary>
        /// 구글 로그인
        /// </summary>
        public void LoginGoogle()
        {
            account.Login(NPLoginType.NPLoginTypeGooglePlus, this);
        }
        /// <summary>
        /// NPA 해지 함수
        /// </summary>
        public void Unregister()
        {
            account.UnregisterService(this);
        }
        /// <summary>
        /// 사용자 계정 복구 요청 함수
        /// </summary>
        public void Recover()
        {
            account.RecoverUser(this);
        }
        /// <summary>
        /// 로그아웃 함수
        /// </summary>
        public void Logout()
        {
            // The local login type goes back to guest at once, without waiting for the logout
            // response.
            LoginType = NPLoginType.NPLoginTypeGuest;
            account.Logout(this);
        }
        
        /// <summary>
        /// 게임내에서 수신설정 library호출 함수
        /// </summary>
        public void Push()
        {
            account.ShowPushNSms(this);
        }
        public void ShowBanner(string code)
        {
            // Uses this object as the banner listener, so click, fail and dismiss only log through
            // the OnBanner* methods below.
            account.ShowBanner(code, this);
        }

        public void ShowEndingBanner()
        {
            account.ShowEndingBanner(this);
        }

        public void ShowBannerPlate(string code, int group)
        {
            // Stores the group on the shared BannerListener before showing the banner. Whatever
            // the outcome, that listener then opens ShowPlate with this group.
            bannerListener.PlateGroupCode = group;
            account.ShowBanner(code, bannerListener);
        }

        public void ShowPlate(int group)
        {
            NPCSInfo npCSinfo = new NPCSInfo();
            // Same server-name lookup as ShowPushSnsPlate: the group index is used as text unless
            // the table has a localized name for it.
            string serverGroup =Logic.Static.Entity.GameServer.ConnectedChannel.Group.Index.ToString();

            ClientLogic.Table.NFlyweight.NServerName.ServerName.Flyweight serverName = ClientLogic.Table.NFlyweight.NServerName.ServerName.Static.Instance.Container.SearchIndex(Logic.Static.Entity.GameServer.ConnectedChannel.Group.Index);
            if (serverName != null)
            {
                serverGroup = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverName.ServerName.Value);
            }
            npCSinfo["NPACode"] = CurrentNPACode;            
            npCSinfo["GameServer"] = serverGroup;
            npCSinfo["ChracterName"] = Logic.Static.Entity.User.Property.Player.CharName;
            npCSinfo["GameVersion"] = ClientLogic.NXml.Config.Version;
            npCSinfo["Market"] = ClientLogic.NXml.Config.Platform;

            account.ShowPlate(group, npCSinfo, this);
        }
        public void LocalPush()
        {
            // Schedules two local notifications with ids 121 and 122. The first uses a relative
            // time with LOCAL_PUSH_TYPE_AFTER, and the second a calendar time with
            // LOCAL_PUSH_TYPE_ON.
            NPNotificationTime relativeTime = new NPNotificationTime(0, 0, 0, 0, 1, 0);
            NPNotificationData relativeLocalPushData = new NPNotificationData(121, "121 - NPA Local Push Test for Android A-yo!!", "{\"t1\":\"t2\"}", relativeTime, NPAccount.LOCAL_PUSH_TYPE_AFTER);
            account.dispatchLocalPush(relativeLocalPushData);

            NPNotificationTime absoluteTime = new NPNotificationTime(2014, 9, 23, 10, 1, 12);
            NPNotificationData absoluteLocalPushData = new NPNotificationData(122, "122 - NPA Local Push Test for Android A-yo!!", string.Empty, absoluteTime, NPAccount.LOCAL_PUSH_TYPE_ON);
            account.dispatchLocalPush(absoluteLocalPushData);
            
            // Success is reported as soon as both dispatch calls return; no SDK confirmation is
            // awaited.
            msg = ("LocalPush Reserve Success");

            Logic.NSystem.Static.Trace.WriteLine(msg);            
        }
        public void GetNexonSn()
        {
            // The answer arrives in OnResult as NPRequestTypeGetCyletixSN, which forwards the
            // value or the error code to the facade.
            account.GetCyletixSN(this);
        }
        public bool IsAuthCrash(int error)
        {
            return account.isAuthCrashError(error);
        }
        public void ShowWeb(string url)
        {
            // An empty title is passed, so only the URL is given.
            account.ShowWeb(string.Empty, url);
        }
        #endregion
        #endregion

        #region NP 함수정보 획득
        public string Locale
        {
            get
            {
                // Dereferences account, so this property needs EnterToy to have run first.
                return account.getLocale().ToString();
            }
        }
        #endregion

        #region Runtime Permission Control
        /// <summary>
        /// Matches the request code passed to account.RequestPermissions, so
        /// OnRequestPermissionsResult only handles results for this request.
        /// </summary>
        const int RUNTIMEPERMISSION_REQUEST_CODE = 1;

        bool isFirstRun = true;
        /// <summary>
        /// Runs the storage permission check once per session; isFirstRun is only cleared in
        /// OnPermissionGranted, so repeated calls before a grant keep re-entering.
        /// </summary>
        public void RequestRuntimePermission()
        {
            if (!isFirstRun)
            {
                Debug.Log("runtimepermissiontest not a first run.");
                return;
            }

            Debug.Log("runtimepermissiontest RequestRuntimePermission?????");
            if (stopRuntimePermissionRequest)
                return;
            bool hasPermission = false;
            // Disposed by the using block. The activity's custom PermissiongGranted and
            // ShouldShowRequestPermission methods do the Android permission checks.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                string packageName = Application.bundleIdentifier;

                hasPermission = activity.Call<bool>("PermissiongGranted", new object[] { "android.permission.READ_EXTERNAL_STORAGE" });
                if (hasPermission)
                {
                    Debug.Log("runtimepermissiontest granted!");
                    stopRuntimePermissionRequest = true;
                    OnPermissionGranted();
                    return;
                }

                // Skipped on the very first attempt (count 0). After one denial the count is at
                // least 1, so the rationale check runs. If it reports that no dialog should be
                // shown, the user is sent to the settings popup and polled instead.
                if (PermissionRequestCount != 0)
                {
                    bool shouldAsk = activity.Call<bool>("ShouldShowRequestPermission", new object[] { "android.permission.READ_EXTERNAL_STORAGE" });
                    if (!shouldAsk)
                    {
                        Debug.Log("runtimepermissiontest never reqeust!");
                        stopRuntimePermissionRequest = true;
                        NGameProcess.NStatic.NFunction.RuntimePermissionPopup.Open();
                        // The coroutine polls until the permission appears and then calls
                        // OnPermissionGranted, so no further RequestPermissions call is made on
                        // this path.
                        StartCoroutine(WaitForUserPermissionSetting());
                        return;
                    }
                }
            }

            Debug.Log("runtimepermissiontest RequestRuntimePermission!!!");

            // check permissions
            List<string> permissions = new List<string>();

            // hasPermission is always false here, because the granted case returned above, so the
            // list holds READ_EXTERNAL_STORAGE.
            if (!hasPermission)
                permissions.Add("android.permission.READ_EXTERNAL_STORAGE");

            // The localized rationale text is handed to the SDK together with the permission list.
            string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("RuntimePermission_Desc");
            // Requests permissions for Android OS...
            account.RequestPermissions(permissions,1,desc,this);
        }

        /// <summary>
        /// Polls every 0.5 s with no time limit and closes the popup once the permission is
        /// granted, then calls OnPermissionGranted.
        /// </summary>
        IEnumerator WaitForUserPermissionSetting()
        {
            while(true)
            {
                yield return new WaitForSeconds(0.5f);
                // A new UnityPlayer class handle is created and disposed on every 0.5 s tick, so
                // no Java reference outlives a loop iteration.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    string packageName = Application.bundleIdentifier;

                    bool readable = activity.Call<bool>("PermissiongGranted", new object[] { "android.permission.READ_EXTERNAL_STORAGE" });
                    if ( readable)
                    {
                        NGameProcess.NStatic.NFunction.RuntimePermissionPopup.Close();
                        OnPermissionGranted();
                        break;
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Any other request code falls into default and is ignored.
        /// </summary>
        public	void OnRequestPermissionsResult(int requestCode, string[] permissions, int[] grantResults)
		{
            Debug.Log("runtimepermissiontest OnRequestPermissionsResult : requestCode : " + requestCode);
			switch (requestCode)
			{
				default:
				break;
				case RUNTIMEPERMISSION_REQUEST_CODE:
                // An empty permissions array counts as a failed attempt: the count goes up and the
                // request is made again.
                if(permissions.Length == 0)
                {
                    Debug.Log("runtimepermissiontest OnRequestPermissionsResult : empty");
                    PermissionRequestCount++;
                    RequestRuntimePermission();
                    return;
                }
                int successCount = 0;
				for (int i = 0; i < permissions.Length; ++i)
				{
                    Debug.Log("runtimepermissiontest OnRequestPermissionsResult : " + permissions[i] + " " + grantResults[i]);
                    // Android reports a granted permission as 0. The first nonzero result bumps
                    // the count and restarts the flow, which now takes the
                    // ShouldShowRequestPermission branch, and the remaining entries are not
                    // checked.
                    if (grantResults[i] != 0)
                    {
                        PermissionRequestCount++;
                        RequestRuntimePermission();
                        return;
                    }
                    else
                    {
                        successCount++;
                    }
				}
                // Only reached when no entry was denied, so OnPermissionGranted runs when every
                // returned permission was granted.
                if (successCount == permissions.Length)
                    OnPermissionGranted();
				break;
			}
		}

        #endregion

        #region NP Event Listener
        /// <summary>
        /// INPListener에 정의된 이벤트 스크립트
        /// </summary>
        public void OnResult(NPResult npResult)
        {
            // User-info and token-list results carry account tokens, so their JSON is replaced
            // with "(hidden)" in the debug and facade log.
            bool hideJson = npResult.requestTag == NPRequestTypeTag.NPRequestTypeGetUserInfo || npResult.requestTag == NPRequestTypeTag.NPRequestTypeGetTokenList;
            string log = "Toy Result - tag :" + npResult.requestTag + "  errcode : " + npResult.errorCode + "  json : " + (hideJson ? "(hidden)" : npResult.resultJson.ToString());
            Debug.Log(log);
            NGameObject.NToy.Static.Instance.Facade.AddLog(log);
            // The error code is taken from the JSON body, not from npResult.errorCode. In every
            // case below, 0 means success.
            int errorCode = npResult.resultJson["errorCode"].AsInt;
            string jsonString = npResult.resultJson.ToString();

            // Usually the incoming tag. The login cases rewrite it to NPRequestTypeLogin, so the
            // facade sees a single login tag for every login method.
            NPRequestTypeTag responseTag = npResult.requestTag;
            bool skip = false;
            switch (npResult.requestTag)
            {
                // Toy 진입 응답
                case NPRequestTypeTag.NPRequestTypeEnterToy:
                    //Out of screen event
                    account.GetCountryFromServer(this);
                    break;
                // 국가 정보 요청 결과 수신 이벤트.
                case NPRequestTypeTag.NPRequestTypeGetCountry:
                    {
                        // The country result is consumed here only, never reported through
                        // Facade.OnResult. On a nonzero error code the facade's Country is left
                        // unchanged.
                        skip = true;
                        if (errorCode == 0)
                        {
                            NGameObject.NToy.Static.Instance.Facade.Country = (string)npResult.resultJson["result"]["country"];
                        }
                    }
                    break;

                // 로그인 응답 및 로그인 건 수신 이벤트 Naver 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithNaver:
                // Naver 계정 연동 회원 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithNaverChannel:
                // Kakao 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithKakao:
                // GooglePlus 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithGPlus:
                // Facebook 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithFB:
                // Guest 로그인
                case NPRequestTypeTag.NPRequestTypeLoginWithGuest:
                case NPRequestTypeTag.NPRequestTypeLoginWithNX:
                case NPRequestTypeTag.NPRequestTypeLogin:
                    {
                        responseTag = NPRequestTypeTag.NPRequestTypeLogin;
                        if (errorCode == 0)
                        {
                            // 로그인 성공
                            msg = "SUCCESS" + jsonString;
                            // Push is initialized again after each successful login, in addition
                            // to the call in EnterToy.
                            account.pushInit(this, SENDER_ID);
                        }
                    }                  
                    break;

                // 로그 아웃 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeLogout:
                // 계정 해지 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeUnregisterSVC:
                    break;
               
               // 푸시 등록 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeOnPush:
                    break;
                // 푸시 미등록 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeOffPush:
                    break;

                // 푸시 메시지 및 마케팅 수신 이벤트
                case NPRequestTypeTag.NPRequestTypeGetUserInfo:

                    if (errorCode == 0)
                    {
                        SuccessNPRequestTypeGetUserInfo = true;

                        // 푸시(마케팅) 수신설정 상태
                        int pushAgree = npResult.resultJson["result"]["pushAgree"].AsInt;
                        if (pushAgree == 1)
                        {
                            NGameObject.NTapjoy.TapjoyListener.SetPushAcceptable(true);
                        }
                        else
                        {
                            NGameObject.NTapjoy.TapjoyListener.SetPushAcceptable(false);
                        }
                        // NPA 인증 코드
                        string preAccountNo = LoginID;

                        // The four identity fields are overwritten together from one result.
                        // Facade.SetAccount below receives them in the order AccountNo, LoginID,
                        // Auth.
                        LoginID = (string)npResult.resultJson["result"]["npaCode"];

                        AccountNo = (string)npResult.resultJson["result"]["npsn"];
                        Auth = (string)npResult.resultJson["result"]["npToken"];
                        NexonSN = (string)npResult.resultJson["result"]["nkUserInfo"]["NexonSN"];

                        SimpleJSON.JSONNode memtypeJsonNode = npResult.resultJson["result"]["npsnUserInfo"]["memType"];

                        msg += "/LoginType : " + (string)memtypeJsonNode;

                        // memType arrives as a string and is parsed with Convert.ToInt32, which
                        // throws FormatException on non-numeric text.
                        int memtypeValue = System.Convert.ToInt32((string)memtypeJsonNode);
                        bool isGuestAccount = false;
                        // NX닉네임 로그인자의 경우
                        if (memtypeValue == (int)NPLoginType.NPLoginTypeNXCom)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeNXCom.ToString();

                            LoginType = NPLoginType.NPLoginTypeNXCom;
                        }
                        // 계정 로그인자(페이스북)의 경우
                        else if (memtypeValue == (int)NPLoginType.NPLoginTypeFaceBook)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeFaceBook.ToString();
                            NGameObject.NTapjoy.TapjoyListener.SetAccount("Facebook");
                            LoginType = NPLoginType.NPLoginTypeFaceBook;
                        }
                        // 계정 로그인자(구글플러스)의 경우
                        else if (memtypeValue == (int)NPLoginType.NPLoginTypeGooglePlus)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeGooglePlus.ToString();
                            NGameObject.NTapjoy.TapjoyListener.SetAccount("Google");
                            LoginType = NPLoginType.NPLoginTypeGooglePlus;
                        }
                        // 계정 로그인자(네이버)의 경우
                        else if (memtypeValue == (int)NPLoginType.NPLoginTypeNaver)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeNaver.ToString();
                            NGameObject.NTapjoy.TapjoyListener.SetAccount("Naver");
                            LoginType = NPLoginType.NPLoginTypeNaver;
                        }
                        // 계정 로그인자의 경우(NPLoginTypeLiner)
                        else if (memtypeValue == (int)NPLoginType.NPLoginTypeNaverChannel)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeNaverChannel.ToString();
                            LoginType = NPLoginType.NPLoginTypeNaverChannel;
                        }
                        // 계정 로그인자(트위터)의 경우
                        else if (memtypeValue == (int)NPLoginType.NPLoginTypeTwitter)
                        {
                            msg += "/" + NPLoginType.NPLoginTypeTwitter.ToString();
                            NGameObject.NTapjoy.TapjoyListener.SetAccount("Twitter");
                            LoginType = NPLoginType.NPLoginTypeTwitter;
                        }
                        // 포커스 계정 로그인자 경우
                        else
                        {
                            msg += "/" + NPLoginType.NPLoginTypeGuest.ToString();
                            NGameObject.NTapjoy.TapjoyListener.SetAccount("Guest");
                            LoginType = NPLoginType.NPLoginTypeGuest;
                            isGuestAccount = true;
                        }

                        // The facade is updated only on success. On failure the previous identity
                        // fields stay in place.
                        NGameObject.NToy.Static.Instance.Facade.SetGuest(isGuestAccount);
                        NGameObject.NToy.Static.Instance.Facade.SetAccount(AccountNo,LoginID,Auth);
                    }
                    break;


                // 친구 정보 획득 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeGetFriends:
                    if (errorCode == 0)
                    {
                        // Kept in a public field so callers can tell whether another page of
                        // friends can be requested.
                        hasNext = npResult.resultJson["result"]["hasNext"].AsInt;

                        msg = "SUCCESS" + jsonString;
                        Logic.NSystem.Static.Trace.WriteLine(msg);
                    }
                    else if (account.isAuthCrashError(errorCode))
                    {
                        //에러가 Auth Crash인 경우 
                        msg = "AUTH CRASH" + jsonString;
                        Logic.NSystem.Static.Trace.WriteLine(msg);
                    }
                    else
                    {
                        msg = "FAILED" + jsonString;
                        Logic.NSystem.Static.Trace.WriteLine(msg);
                    }
                    break;
              
                // 쿠폰 핀 사용 요청 응답 이벤트
                case NPRequestTypeTag.NPRequestTypePutCouponPin:
                    msg = "putcoupon " + jsonString;
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
               
               
                // Facebook 계정 연동 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSConnectWithFacebook:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bFBConnect = true;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
               
               // Google 계정 연동 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSConnectWithGPlus:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bGPConnect = true;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                // Twitter 계정 연동 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSConnectWithTwitter:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bTWConnect = true;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                // Facebook 계정 연동 종료 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSDisconnectWithFacebook:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bFBConnect = false;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                // Google 계정 연동 종료 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSDisconnectWithGPlus:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bGPConnect = false;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                // Twitter 계정 연동 종료 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeSNSDisconnectWithTwitter:
                    msg = jsonString;
                    if (errorCode == 0)
                    {
                        bTWConnect = false;
                    }
                    break;           
                // Facebook 계정 정보 요청 결과
                case NPRequestTypeTag.NPRequestTypeSNSGetUserInfoWithFacebook:
                // Twitter 계정 정보 요청 결과
                case NPRequestTypeTag.NPRequestTypeSNSGetUserInfoWithTwitter:
                // GooglePlus 계정 정보 요청 결과
                case NPRequestTypeTag.NPRequestTypeSNSGetUserInfoWithGPlus:
                    msg = jsonString;
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
               
                // 토큰 리스트 획득 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeGetTokenList:
                    msg = jsonString;
                    break;
                // SNS연동 정보 획득 응답 이벤트
                case NPRequestTypeTag.NPRequestTypeGetSnsConnectionStatus:
                    msg = jsonString;
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    if (errorCode == 0)
                    {
                        // Each list entry is matched by its name. isConnect 1 marks that network
                        // as connected, and networks not in the list keep their current flag.
                        SimpleJSON.JSONNode list = npResult.resultJson["result"]["list"];

                        for (int i = 0; i < list.Count; i++)
                        {
                            SimpleJSON.JSONNode node = list[i];

                            if (node["name"].Value == "facebook")
                            {
                                bFBConnect = (node["isConnect"].AsInt == 1) ? true : false;
                            }
                            else if (node["name"] == "googleplus")
                            {
                                bGPConnect = (node["isConnect"].AsInt == 1) ? true : false;
                            }
                            else if (node["name"] == "twitter")
                            {
                                bTWConnect = (node["isConnect"].AsInt == 1) ? true : false;
                            }
                        }
                    }
                    break;
                case NPRequestTypeTag.NPRequestTypeGetCyletixSN:
                    if (errorCode == 0)
                    {
                        msg = jsonString;
                        Swift.Infra.Trace.WriteLine("NPRequestTypeGetNexonSN" + msg);
                        // ToString on a JSON string node keeps the surrounding quotes, so they are
                        // stripped before the value is forwarded to the facade.
                        string nexonSn = npResult.resultJson["result"]["nexonSN"].ToString();
                        nexonSn = nexonSn.Replace("\"", string.Empty);
                        NToy.Static.Instance.Facade.OnNexonSN(nexonSn);
                    }
                    else
                    {
                        NToy.Static.Instance.Facade.OnFailNexonSN(errorCode);
                    }                    
                    break;
                case NPRequestTypeTag.ConnectGamePlatform:
                    // Hides the loading indicator that ConnectGamePlatform and LoginGamePlatform
                    // show, and pushes the new connection state to GameCenter.
                    NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
                    NGameProcess.NField.NFunction.GameCenter.UpdateConnection(0 == errorCode);
                    if (errorCode == 0)
                    {
                        // On success the opt-in is saved as 1 and any deferred ShowAchievement or
                        // StartRecord action runs.
                        UseGPGS = 1;
                        
                        
                        if (GameCenterConnectionCallback != null)
                        {
                            GameCenterConnectionCallback();                            
                        }
                    }
                    else if (errorCode == 90401)
                    {
                        UseGPGS = 0;
                    }
                    else if (errorCode != 0)
                    {
                        Notify("GooglePlayGameService_ConnectionFailed");
                    }
                    // Cleared on every outcome, so a failed connection drops the deferred action
                    // instead of keeping it for a later success.
                    GameCenterConnectionCallback = null;
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Debug.Log(msg);
                    break;
                case NPRequestTypeTag.DisconnectGamePlatform:
                    NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
                    NGameProcess.NField.NFunction.GameCenter.UpdateConnection(false);
                    if (errorCode == 0)
                    {                        
                        Notify("GooglePlayGameService_Disconnected");
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                case NPRequestTypeTag.LogoutGamePlatform:
                    // A successful platform logout saves the opt-in as 0. OnPermissionGranted then
                    // stops auto-connecting, and ConnectGamePlatform shows the not-connected
                    // notice instead.
                    if (errorCode == 0)
                    {
                        UseGPGS = 0;
                        NGameProcess.NField.NFunction.GameCenter.UpdateConnection(false);
                        Notify("GooglePlayGameService_Disconnected");
                    }

                    break;
                case NPRequestTypeTag.NPRequestTypeGameServiceScreen:
                    NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;                        
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }

                    // Error 10001 also clears the opt-in and marks the platform disconnected.
                    // Other failures only show the notice.
                    if(errorCode == 10001)
                    {
                        UseGPGS = 0;
                        NGameProcess.NField.NFunction.GameCenter.UpdateConnection(false);
                        Notify("GooglePlayGameService_ConnectionFailed");
                    }
                    else if (errorCode != 0)
                    {
                        Notify("GooglePlayGameService_ConnectionFailed");
                    }



                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                case NPRequestTypeTag.SetStepsAchievementImmediate:
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;                    
                    }
                    else {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

                case NPRequestTypeTag.UnlockAchievementImmediate:
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                        Notify("GooglePlayGameService_ConnectionFailed");
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

                case NPRequestTypeTag.IncrementAchievementImmediate:
                    if (errorCode == 0)
                    {                        
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

                case NPRequestTypeTag.LoadAchievementData:
                    if (errorCode == 0)
                    {                        
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

                case NPRequestTypeTag.SubmitScoreImmediate:
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                case NPRequestTypeTag.LoadCurrentPlayerScore:
                    if (errorCode == 0)
                    {                        
                        msg = "Success : " + jsonString;                        
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

                case NPRequestTypeTag.ScreenCapture:
                    if (errorCode == 0)
                    {
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                        Notify("GooglePlayGameService_ConnectionFailed");
                    }


                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                case NPRequestTypeTag.GetPlayerStats:
                    if (errorCode == 0)
                    {                        
                        msg = "Success : " + jsonString;
                    }
                    else
                    {
                        msg = "Fail : " + jsonString;
                    }
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;
                default:
                    msg = jsonString;
                    Logic.NSystem.Static.Trace.WriteLine(msg);
                    break;

            }

            // Every tag except the country request reaches the facade, together with the error
            // code read from the JSON.
            if (skip == false)
            {
                NGameObject.NToy.Static.Instance.Facade.OnResult(responseTag, errorCode);
            }

        }

        /// <summary>
        /// INPRecvNotificationListener에 정의된 이벤트 스크립트 푸시 메시지 BroadCast 이벤트, BroadCast방식으로 푸시 메시지 수신
        /// </summary>
        public void OnRecvNotification(JSONNode recvNotification)
        {
            // Broadcast push payloads are only traced. No game state changes here.
            msg = recvNotification.ToString();
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }
        #endregion

        #region INPBannerListener
        public void OnEndingBannerClick(string landInfo)
        {
            msg = "OnEndingBannerClick = " + landInfo;
            Logic.NSystem.Static.Trace.WriteLine(msg);
            // After a click is logged, the ending banner is dismissed explicitly.
            account.DismissEndingBanner();
            

        }

        public void OnEndingBannerFailed(NPResult npResult)
        {
            //무시
        }

        public void OnEndingBannerDismiss()
        {
            //무시          
        }
        public void OnEndingBannerExit()
        {
            // Choosing exit on the ending banner closes the application.
            Application.Quit();            
        }

        /// <summary>
        /// Listener used only by ShowBannerPlate. Click, failure and dismiss all open the plate for
        /// PlateGroupCode through the Main singleton's ToyListener, so a failed banner still leads
        /// to the plate.
        /// </summary>
        private class BannerListener : INPListenerType, INPBannerListener
        {
            #region INPListenerType member

            public int PlateGroupCode { get; set; }
            #endregion

            #region INPBannerListener 구성원

            public void OnBannerClick(string landInfo)
            {
                Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.ShowPlate(PlateGroupCode);
                
            }

            public void OnBannerFailed(NPResult npResult)
            {
                Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.ShowPlate(PlateGroupCode);
            }

            public void OnBannerDismiss()
            {
                Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.ShowPlate(PlateGroupCode);
            }
            #endregion
        }

        public void OnBannerClick(string landInfo)
        {
            msg = "OnBannerClick = " + landInfo;
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }

        public void OnBannerFailed(NPResult npResult)
        {
            msg = npResult.resultJson.ToString();
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }

        public void OnBannerDismiss()
        {
            msg = "OnBannerDismiss";
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }


        #endregion

        #region INPOnCloseListener
        public void OnClose(NPCloseResult closeResult)
        {
            msg = (closeResult.screenName);
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }
        #endregion

        #region INPListener
        public void OnActionPerformedResult(NPResult npResult)
        {

            // Push on/off results with error code 0 update the TapjoyListener push flag. Results
            // for every tag are logged whatever the error code.
            int errorCode = npResult.resultJson["errorCode"].AsInt;
            if (errorCode == 0)
            {
                if (npResult.requestTag == NPRequestTypeTag.NPRequestTypeOnPush)
                {
                    NGameObject.NTapjoy.TapjoyListener.SetPushAcceptable(true);
                }
                else if (npResult.requestTag == NPRequestTypeTag.NPRequestTypeOffPush)
                {
                    NGameObject.NTapjoy.TapjoyListener.SetPushAcceptable(false);
                }
            }

            Debug.Log("requestTag : " + npResult.requestTag);

            msg = (npResult.resultJson.ToString());
            Logic.NSystem.Static.Trace.WriteLine(msg);

        }
        #endregion

        #region INPGCMListener
        public void OnGCMResult(int errorCode)
        {
            msg = ("OnGCMResult = " + errorCode);
            Logic.NSystem.Static.Trace.WriteLine(msg);
        }
        #endregion
        #region Google Game Service        

        public bool IsGamePlatformConnected()
        {
            // Returns false instead of throwing when EnterToy has not yet set account.
            if (account == null)
                return false;

            bool connected = account.IsEnableGamePlatform();
            Debug.Log("IsEnableGamePlatform : "+ connected);
            
            return connected;
        }
      
        void OnPermissionGranted()
        {
            // The XigncodeListener is readied once, on the first grant.
            if(!NXigncode.XigncodeListener.initialized)
            {
                NXigncode.XigncodeListener.Ready();
            }

            Debug.Log("GPGS " + LoginID + " " + IsGamePlatformConnected() + " " + UseGPGS);
            // Auto-connects only after a successful GetUserInfo has set LoginID, when the platform
            // is not already connected and the opt-in is nonzero. A logged-out user or a player
            // who opted out is not reconnected.
            if(!string.IsNullOrEmpty(LoginID) && !IsGamePlatformConnected() && UseGPGS != 0)
            {
                ConnectGamePlatform();
            }
            // Cleared last, so RequestRuntimePermission returns early for the rest of the session
            // once a grant has been handled.
            isFirstRun = false;
        }

        
        public void ConnectGamePlatform()
        {
            Debug.Log("Try ConnectGamePlatform");
            if (IsGamePlatformConnected())
            {
                return;
            }

            // With the opt-in off, the not-connected notice is shown and any deferred action is
            // discarded, so ShowAchievement and StartRecord set UseGPGS to 1 before calling here.
            if(UseGPGS == 0)
            {
                Debug.Log("GooglePlayGameService_NotConnected");
                Notify("GooglePlayGameService_NotConnected");

                GameCenterConnectionCallback = null;
                return;
            }

            // The indicator is hidden again by the ConnectGamePlatform branch of OnResult.
            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();

            Debug.Log("222");
            if (account != null)
            {
                account.ConnectGamePlatform(this);
            }
        }

        public void LoginGamePlatform()
        {
            // Unlike ConnectGamePlatform, this ignores the UseGPGS opt-in and never clears the
            // deferred callback.
            if(IsGamePlatformConnected())
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();

            if(account != null)
            {
                account.ConnectGamePlatform(this);
            }
        }
        public void LogoutGamePlatform()
        {
            if (account != null)
            {
                account.LogoutGamePlatform(this);
            }
        }

        public void ShowAchievement()
        {
            // When not connected, the opt-in is forced back to 1 and the achievement screen is
            // deferred until the connection result reports success.
            if(!IsGamePlatformConnected())
            {
                UseGPGS = 1;
                GameCenterConnectionCallback = showAchievement;
                ConnectGamePlatform();
            }
            else
            {
                showAchievement();
            }
            
        }
        void showAchievement()
        {
            account.showAchievement(this);
        }

        public void StartRecord()
        {
            // Same deferral pattern as ShowAchievement: when disconnected, recording starts only
            // after a successful connection.
            if (!IsGamePlatformConnected())
            {
                UseGPGS = 1;
                GameCenterConnectionCallback = startRecord;
                ConnectGamePlatform();
            }
            else
            {
                startRecord();
            }
        }

        void startRecord()
        {
            account.ScreenCapture(this);
        }

        public void UnlockAchievementImmediate(string achievementID)
        {
            // Skipped silently when the SDK is not set up or the platform is not connected. The
            // other achievement and leaderboard calls below have no such guard.
            if(account != null && IsGamePlatformConnected())
            {
                account.unlockAchievementImmediate(achievementID, this);
            }
        }

        public void DisconnectGamePlatform()
        {
        }

        public void SetStepsAchievement(string achievementID, int step)
        {
            account.setStepsAchievementImmediate(achievementID, step, this);
        }
        public void IncrementAchievementImmediate(string achievementID, int increment)
        {
            account.incrementAchievementImmediate(achievementID, increment, this);
        }
        public void LoadAchievementData()
        {
            account.loadAchievementData(true, this);
        }

        public void ShowLeaderBoard(string leaderboardID)
        {
            account.showLeaderBoard(leaderboardID, this);
        }
        public void ShowAllLeaderBoard()
        {
            account.showAllLeaderBoard(this);
        }
        public void SubmitScoreImmediate(string leaderboardID, int score)
        {
            account.submitScoreImmediate(leaderboardID, score, this);
        }
        public void LoadCurrentPlayerLeaderboardScore(string leaderboardID)
        {
            account.loadCurrentPlayerLeaderboardScore(leaderboardID, 2, 1, this);
        }

        public void GetPlayerStats()
        {
            account.GetPlayerStats(true, this);
        }

        /// <summary>
        /// Picks the UI of the first scene object present, checked in the order Field, Title,
        /// Lobby. If none exists, the message is dropped.
        /// </summary>
        public void Notify(string messageCode)
        {
            if (NGameObject.NObject.Static.Instance.Field != null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(messageCode);
            }
            else if (NGameObject.NObject.Static.Instance.Title != null)
            {
                NGameProcess.NTitle.NFunction.SystemMessage.Notify(messageCode);
            }
            else if(NGameObject.NObject.Static.Instance.Lobby != null)
            {
                NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify(messageCode);
            }

            
        }
        #endregion
    }
}
