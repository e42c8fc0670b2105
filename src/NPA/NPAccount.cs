// Stands in for the Toy SDK: NPAccount, its account, push, banner, screen and game-platform calls (kept in src/NPA for its NPLoginType and NPResult).
// It signs nobody in and reaches no network: each request is answered at once with CODE_NETWORK_UNAVAILABLE.
using System.Collections.Generic;
using UnityEngine;

namespace NPA
{
    public class NPAccount
    {
        public const int LOCAL_PUSH_TYPE_ON = 0;
        public const int LOCAL_PUSH_TYPE_AFTER = 1;

        private static readonly NPAccount instance = new NPAccount();

        public static NPAccount Instance
        {
            get { return instance; }
        }

        private NPLocale locale = NPLocale.KO_KR;

        public void setLocale(NPLocale locale) { this.locale = locale; }

        public NPLocale getLocale() { return locale; }

        private static NPResult Unavailable(NPRequestTypeTag requestTag)
        {
            return new NPResult(requestTag, NPErrorCode.CODE_NETWORK_UNAVAILABLE);
        }

        private static void Answer(INPListener listener, NPRequestTypeTag requestTag)
        {
            listener.OnResult(Unavailable(requestTag));
        }

        public void pushInit(INPGCMListener listener, string senderId) { listener.OnGCMResult((int)NPErrorCode.CODE_NETWORK_UNAVAILABLE); }

        public void EnterToy(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeEnterToy); }

        public void GetCountryFromServer(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGetCountry); }

        public void Login(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeLogin); }

        public void Login(NPLoginType loginType, INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeLogin); }

        public void Logout(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeLogout); }

        public void GetUserInfo(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGetUserInfo); }

        public void UnregisterService(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeUnregisterSVC); }

        public void RecoverUser(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeRecoverUser); }

        public void GetCyletixSN(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGetCyletixSN); }

        /// <summary>
        /// An auth crash is the SDK asking to be signed in again.
        /// </summary>
        public bool isAuthCrashError(int errorCode) { return errorCode == (int)NPErrorCode.CODE_NEED_AUTH; }

        public void ShowPlate(int group, NPCSInfo info, INPPlateListener listener) { listener.OnActionPerformedResult(Unavailable(NPRequestTypeTag.NPRequestTypeGetPlateInfo)); }

        public void ShowPushNSms(INPPlateListener listener) { listener.OnActionPerformedResult(Unavailable(NPRequestTypeTag.NPRequestTypeGetPlateInfo)); }

        public void ShowBanner(string code, INPBannerListener listener) { listener.OnBannerFailed(Unavailable(NPRequestTypeTag.NPRequestTypeGetBannerList)); }

        public void ShowEndingBanner(INPEndingBannerListener listener) { listener.OnEndingBannerFailed(Unavailable(NPRequestTypeTag.NPRequestTypeGetBannerList)); }

        public void DismissEndingBanner() { Debug.Log("Toy: no ending banner is shown"); }

        public void ShowWeb(string title, string url) { Debug.Log("Toy: no web view for " + url); }

        public void dispatchLocalPush(NPNotificationData data) { Debug.Log("Toy: local push " + data.notificationId + " not scheduled: " + data.message); }

        /// <summary>
        /// No storage permission is withheld here, so every permission asked for is granted (0).
        /// </summary>
        public void RequestPermissions(List<string> permissions, int requestCode, string description, INPRuntimePermissionListener listener)
        {
            listener.OnRequestPermissionsResult(requestCode, permissions.ToArray(), new int[permissions.Count]);
        }

        /// <summary>
        /// The game platform is never connected, since ConnectGamePlatform always fails.
        /// </summary>
        public bool IsEnableGamePlatform() { return false; }

        public void ConnectGamePlatform(INPListener listener) { Answer(listener, NPRequestTypeTag.ConnectGamePlatform); }

        public void LogoutGamePlatform(INPListener listener) { Answer(listener, NPRequestTypeTag.LogoutGamePlatform); }

        public void showAchievement(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGameServiceScreen); }

        public void showLeaderBoard(string leaderboardId, INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGameServiceScreen); }

        public void showAllLeaderBoard(INPListener listener) { Answer(listener, NPRequestTypeTag.NPRequestTypeGameServiceScreen); }

        public void ScreenCapture(INPListener listener) { Answer(listener, NPRequestTypeTag.ScreenCapture); }

        public void unlockAchievementImmediate(string achievementId, INPListener listener) { Answer(listener, NPRequestTypeTag.UnlockAchievementImmediate); }

        public void setStepsAchievementImmediate(string achievementId, int steps, INPListener listener) { Answer(listener, NPRequestTypeTag.SetStepsAchievementImmediate); }

        public void incrementAchievementImmediate(string achievementId, int increment, INPListener listener) { Answer(listener, NPRequestTypeTag.IncrementAchievementImmediate); }

        public void loadAchievementData(bool forceReload, INPListener listener) { Answer(listener, NPRequestTypeTag.LoadAchievementData); }

        public void submitScoreImmediate(string leaderboardId, long score, INPListener listener) { Answer(listener, NPRequestTypeTag.SubmitScoreImmediate); }

        public void loadCurrentPlayerLeaderboardScore(string leaderboardId, int span, int collection, INPListener listener) { Answer(listener, NPRequestTypeTag.LoadCurrentPlayerScore); }

        public void GetPlayerStats(bool forceReload, INPListener listener) { Answer(listener, NPRequestTypeTag.GetPlayerStats); }
    }
}
