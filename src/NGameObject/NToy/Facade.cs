using NPA;

namespace NGameObject.NToy
{
    /// <summary>
    /// The game's front to the Toy SDK. Start runs the sign-in: enter Toy, log in, read the user
    /// info, each step started by the SDK's answer to the one before (OnResult). Only a user info
    /// answer without error ends it in the run state; the first failed answer ends it in the
    /// error state, with that answer's code in LastError.
    /// </summary>
    public class Facade
    {
        enum EState
        {
            None,
            Enter,
            Login,
            UserInfo,
            Run,
            Error,
        }

        EState state = EState.None;

        /// <summary>
        /// The code Toy refused the entry with, 0 when it let the game in.
        /// </summary>
        int enterError;

        public int LastError { get; private set; }
        /// <summary>
        /// The account is being withdrawn (deleted) at the user's request; Recover answers it.
        /// </summary>
        public bool Withdrawal { get; private set; }
        public bool Guest { get; private set; }
        public string Npsn { get; private set; }
        public string NpaCode { get; private set; }
        public string Token { get; private set; }
        public string Sn { get; private set; }
        /// <summary>
        /// Set by the listener from Toy's country answer.
        /// </summary>
        public string Country { get; set; }
        public string Locale { get { return Listener.Locale; } }

        ToyListener Listener { get { return Static.Instance.Proxy.Listener; } }

        /// <summary>
        /// True while the sign-in waits for an answer of the SDK.
        /// </summary>
        public bool Pending
        {
            get { return state == EState.Enter || state == EState.Login || state == EState.UserInfo; }
        }

        public bool IsRunState()
        {
            return state == EState.Run;
        }

        public bool IsErrorState()
        {
            return state == EState.Error;
        }

        /// <summary>
        /// A refusal of the entry by Toy's server, not a failure of the device's own network,
        /// means the service is closed for maintenance.
        /// </summary>
        public bool IsMaintenance(int errorCode)
        {
            switch ((NPErrorCode)errorCode)
            {
                case NPErrorCode.CODE_INVALID_NETWORK:
                case NPErrorCode.CODE_NETWORK_CANCELED:
                case NPErrorCode.CODE_NETWORK_TIMEOUT:
                case NPErrorCode.CODE_NETWORK_UNAVAILABLE:
                case NPErrorCode.CODE_NETWORK_CONNECTION_LOST:
                    return false;
            }
            return errorCode != 0 && errorCode == enterError;
        }

        /// <summary>
        /// Starts the sign-in again from the entry into Toy; an earlier result is dropped.
        /// </summary>
        public void Start()
        {
            state = EState.Enter;
            LastError = 0;
            enterError = 0;
            Listener.EnterToy();
        }

        /// <summary>
        /// The SDK's answer to a request; the listener reports every kind of login as
        /// NPRequestTypeLogin.
        /// </summary>
        public void OnResult(NPRequestTypeTag requestTag, int errorCode)
        {
            switch (requestTag)
            {
                case NPRequestTypeTag.NPRequestTypeEnterToy:
                    if (errorCode != 0)
                    {
                        enterError = errorCode;
                        Fail(errorCode);
                        return;
                    }
                    state = EState.Login;
                    Listener.Login();
                    break;
                case NPRequestTypeTag.NPRequestTypeLogin:
                case NPRequestTypeTag.NPRequestTypeRecoverUser:
                    if (errorCode == (int)NPErrorCode.CODE_WITHDRAWAL_PROCESSING_BY_THE_USER)
                    {
                        Withdrawal = true;
                    }
                    if (errorCode != 0)
                    {
                        Fail(errorCode);
                        return;
                    }
                    if (state == EState.Login)
                    {
                        state = EState.UserInfo;
                    }
                    Listener.UserInfo();
                    break;
                case NPRequestTypeTag.NPRequestTypeGetUserInfo:
                    if (errorCode != 0)
                    {
                        Fail(errorCode);
                        return;
                    }
                    if (state == EState.UserInfo)
                    {
                        state = EState.Run;
                    }
                    break;
            }
        }

        /// <summary>
        /// A failed answer ends a sign-in under way in the error state; otherwise (a later login
        /// or recovery) the state stays and only LastError tells of it.
        /// </summary>
        void Fail(int errorCode)
        {
            LastError = errorCode;
            if (Pending)
            {
                state = EState.Error;
            }
        }

        public void SetGuest(bool guest)
        {
            Guest = guest;
        }

        public void SetAccount(string npsn, string npaCode, string token)
        {
            Npsn = npsn;
            NpaCode = npaCode;
            Token = token;
        }

        public void Login()
        {
            Listener.Login();
        }

        public void Logout()
        {
            state = EState.None;
            SetAccount(string.Empty, string.Empty, string.Empty);
            Listener.Logout();
        }

        /// <summary>
        /// The user's answer to a withdrawal: true asks Toy to recover the account, false lets
        /// the withdrawal go on.
        /// </summary>
        public void Recover(bool recover)
        {
            Withdrawal = false;
            if (recover)
            {
                Listener.Recover();
            }
        }

        public void GetCyletixSn()
        {
            Listener.GetNexonSn();
        }

        public void OnNexonSN(string sn)
        {
            Sn = sn;
        }

        public void OnFailNexonSN(int errorCode)
        {
            Sn = string.Empty;
            LastError = errorCode;
        }

        public void RequestRuntimePermission()
        {
            Listener.RequestRuntimePermission();
        }

        public void ShowWeb(string url)
        {
            Listener.ShowWeb(url);
        }

        public void ShowBanner(string code)
        {
            Listener.ShowBanner(code);
        }

        public void ShowBannerPlate(string code, int group)
        {
            Listener.ShowBannerPlate(code, group);
        }

        public void ShowEndingBanner()
        {
            Listener.ShowEndingBanner();
        }

        public void ShowPushSnsPlate()
        {
            Listener.ShowPushSnsPlate();
        }

        /// <summary>
        /// Keeps the SDK's answers on the trail that goes with an error report.
        /// </summary>
        public void AddLog(string log)
        {
            Swift.Infra.Trace.Breadcrumb(log);
        }
    }
}
