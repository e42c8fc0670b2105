// Stands in for the Toy SDK: NPAccount, its account, push, banner, screen and game-platform calls (kept in src/NPA for its NPLoginType and NPResult).
// It reaches no network and answers each request at once: entry, country, push and guest sign-in succeed, with a guest
// account made once on this machine and kept beside the program; the rest (other sign-ins, plates, banners, the game
// platform, achievements) answer CODE_NETWORK_UNAVAILABLE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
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

        /// <summary>
        /// The guest account of this machine ("npsn", "npaCode"), made at the first guest sign-in and kept in a file
        /// beside the program, as the SDK keeps it on a device.
        /// </summary>
        private static string GuestFile { get { return Path.Combine(AppContext.BaseDirectory, "ToyGuest.json"); } }

        private JsonObject account;

        /// <summary>
        /// The token of the current sign-in, null while nobody is signed in.
        /// </summary>
        private string token;

        private static JsonObject Guest()
        {
            if (File.Exists(GuestFile))
            {
                return (JsonObject)JsonNode.Parse(File.ReadAllText(GuestFile));
            }
            JsonObject guest = new JsonObject();
            guest["npsn"] = System.Random.Shared.NextInt64(1, long.MaxValue).ToString(CultureInfo.InvariantCulture);
            guest["npaCode"] = Guid.NewGuid().ToString("N").ToUpperInvariant();
            File.WriteAllText(GuestFile, guest.ToJsonString());
            return guest;
        }

        public void pushInit(INPGCMListener listener, string senderId) { listener.OnGCMResult((int)NPErrorCode.Success); }

        public void EnterToy(INPListener listener) { listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeEnterToy, new JsonObject())); }

        /// <summary>
        /// The country of this machine's region; a machine without one (the invariant culture) is taken to be in the
        /// country of the SDK's locale.
        /// </summary>
        public void GetCountryFromServer(INPListener listener)
        {
            string country = CultureInfo.CurrentCulture.Name.Length > 0 ? RegionInfo.CurrentRegion.TwoLetterISORegionName : locale.ToString().Substring(locale.ToString().IndexOf('_') + 1);
            JsonObject result = new JsonObject();
            result["country"] = country;
            listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeGetCountry, result));
        }

        /// <summary>
        /// Signs in the account of this machine, which can only be its guest.
        /// </summary>
        public void Login(INPListener listener) { Login(NPLoginType.NPLoginTypeGuest, listener); }

        /// <summary>
        /// Only the guest signs in; no other login service is reachable.
        /// </summary>
        public void Login(NPLoginType loginType, INPListener listener)
        {
            if (loginType != NPLoginType.NPLoginTypeGuest)
            {
                Answer(listener, NPRequestTypeTag.NPRequestTypeLogin);
                return;
            }
            account = Guest();
            token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeLoginWithGuest, new JsonObject()));
        }

        public void Logout(INPListener listener)
        {
            token = null;
            listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeLogout, new JsonObject()));
        }

        /// <summary>
        /// The signed-in guest: its number, code and token, no Cyletix account (NexonSN 0) and no push agreement.
        /// </summary>
        public void GetUserInfo(INPListener listener)
        {
            if (null == token)
            {
                listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeGetUserInfo, NPErrorCode.CODE_NEED_AUTH));
                return;
            }
            JsonObject nkUserInfo = new JsonObject();
            nkUserInfo["NexonSN"] = "0";
            JsonObject npsnUserInfo = new JsonObject();
            npsnUserInfo["memType"] = ((int)NPLoginType.NPLoginTypeGuest).ToString(CultureInfo.InvariantCulture);
            JsonObject result = new JsonObject();
            result["npsn"] = (string)account["npsn"];
            result["npaCode"] = (string)account["npaCode"];
            result["npToken"] = token;
            result["pushAgree"] = 0;
            result["nkUserInfo"] = nkUserInfo;
            result["npsnUserInfo"] = npsnUserInfo;
            listener.OnResult(new NPResult(NPRequestTypeTag.NPRequestTypeGetUserInfo, result));
        }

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
