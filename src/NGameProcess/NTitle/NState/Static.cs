/*
 * Runs the title screen as a state machine in which each state has an OnEntry and an OnUpdate, and
 * OnUpdate returns the state to run next. Updater.Update polls the current state held on the title
 * object and stores the returned state only when it is a different object. Static builds one
 * instance of each state up front, so states hand control to each other by returning those shared
 * objects through Static.Instance. ServerJoin keeps the auth login button in step with the guest
 * flag and moves to ToyWithdrawal when the withdrawal flag is set. ToyWithdrawal then shows a
 * popup and returns to ServerJoin on either confirm or cancel.
 */
using System;
using System.Text;

using UnityEngine;

using Common;

using NGameObject;
using NHandler;

namespace NGameProcess.NTitle.NState
{
    public class ServerJoin : NGameObject.NObject.Title.IState
    {
        /// <summary>
        /// When true, OnEntry returns at once and skips the whole login setup; ToyWithdrawal sets
        /// it on the cancel path.
        /// </summary>
        public bool skipInitial = false;
        /// <summary>
        /// Last guest flag seen by OnUpdate, so the auth login button is enabled or disabled only
        /// when the flag changes, not every frame.
        /// </summary>
        private bool fromGuest;

        public void OnEntry()
        {
            if (skipInitial)
            {
                return;
            }

            // The server join control is disabled only while the intro cartoon is not active in
            // the hierarchy.
            if (!NGameObject.NObject.Static.Instance.Title.TitleControl.Control.IntroCartoon.gameObject.activeInHierarchy)
            {
                NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.Enable(false);
            }

            NFunction.ServerJoin.Initialize();

            // 로그인 아이디
            NGameObject.NObject.NStatic.Static.Instance.LoginID = PlayerPrefs.GetString("LoginID").Trim();

            // 로그인 창
            NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.SetActive(true);
            NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginLabel.SetActive(true);

            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.CreatePlacement("TouchToStart");
            // Deliberately set to the opposite of the current guest flag, so the first OnUpdate
            // always sees a change and sets the button once. For example, Guest true gives
            // fromGuest false, so OnUpdate stores true and enables the button.
            fromGuest = NGameObject.NToy.Static.Instance.Facade.Guest ? false : true;
            NGameProcess.NStatic.NFunction.NaverCafe.Open(false);
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            if (fromGuest != NGameObject.NToy.Static.Instance.Facade.Guest)
            {
                fromGuest = NGameObject.NToy.Static.Instance.Facade.Guest;
                if (NGameObject.NToy.Static.Instance.Facade.Guest)
                {
                    NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.AuthLoginButton.Enable();
                }
                else
                {
                    NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.AuthLoginButton.Disable();
                }
            }
            // Checked after the button sync; returning here skips ServerRefresh.Update for this
            // frame.
            if (NGameObject.NToy.Static.Instance.Facade.Withdrawal)
            {
                return global::NGameProcess.NTitle.NState.Static.Instance.ToyWithdrawal;
            }
            NGameObject.NObject.Static.Instance.Title.ServerRefresh.Update();

            return this;
        }   // public NGameObject.NObject.Title.IState OnUpdate()
    }   // public class ServerJoin
}   // namespace NGameProcess.NTitle.NState
namespace NGameProcess.NTitle.NState
{
    public class ToyWithdrawal : NGameObject.NObject.Title.IState
    {

        public void OnEntry()
        {
            NGameProcess.NStatic.NFunction.ToyWithdrawalPopup.Open();
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup Popup =
                NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup;

            // Stays in this state and checks again on the next frame until the popup and its
            // control exist.
            if (null == Popup || null == Popup.Control)
            {
                return this;   // 팝업이 초기화 되지 않았습니다.
            }
            NGameObject.NObject.Title Title = NGameObject.NObject.Static.Instance.Title;

            // Enable means the popup is still waiting for input. Confirm and Cancel both close it
            // and go back to ServerJoin, and any other value keeps this state.
            switch (Popup.Result)
            {
                case NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Enable:
                    return this;
                case NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Confirm:
                    NGameProcess.NStatic.NFunction.ToyWithdrawalPopup.Close();
                    return global::NGameProcess.NTitle.NState.Static.Instance.ServerJoin;
                case NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Cancel:
                    NGameProcess.NStatic.NFunction.ToyWithdrawalPopup.Close();
                    // Makes the next ServerJoin.OnEntry return early instead of repeating its
                    // login setup.
                    global::NGameProcess.NTitle.NState.Static.Instance.ServerJoin.skipInitial = true;
                    return global::NGameProcess.NTitle.NState.Static.Instance.ServerJoin;
            }

            return this;
        }
    }   // public class ToyWithdrawal
}   // namespace NGameProcess.NTitle.NState
namespace NGameProcess.NTitle.NState {
	using UnityEngine;
	/// <summary>
	/// Holds one object per title state, created with the container, so the same state instance is
	/// reused every time it is entered.
	/// </summary>
	public class Static {
		DownloadInfo downloadInfo = new DownloadInfo();
		Init _init = new Init();
		ToyEntering toyEntering = new ToyEntering();
		ToyError toyError = new ToyError();
		LoadResourceReady loadResourceReady = new LoadResourceReady();
		LoadResourceWifiPopup loadResourceWifiPopup = new LoadResourceWifiPopup();
		CompleteLoadResource _completeLoadResource = new CompleteLoadResource();
		LoadPhysicsFlyweights loadPhysicsFlyweights = new LoadPhysicsFlyweights();
		LoadLanguageFlyweights loadLanguageFlyweights = new LoadLanguageFlyweights();
		TitleControl titleControl = new TitleControl();
		ServerJoin _serverJoin = new ServerJoin();
		ToyWithdrawal toyWithdrawal = new ToyWithdrawal();
		static Static instance = null;
		public static Static Instance { get { return instance; } }
		/// <summary>
		/// Replaces any earlier container with fresh state objects; Instance is null until this
		/// runs and again after ReleaseInstance.
		/// </summary>
		public static void CreateInstance() { instance = new Static(); }
		public static void ReleaseInstance() { instance = null; }
		public DownloadInfo DownloadInfo { get { return downloadInfo; } }
		public Init Init { get { return _init; } }
		public ToyEntering ToyEntering { get { return toyEntering; } }
		public ToyError ToyError { get { return toyError; } }
		public LoadResourceReady LoadResourceReady { get { return loadResourceReady; } }
		public LoadResourceWifiPopup LoadResourceWifiPopup { get { return loadResourceWifiPopup; } }
		public CompleteLoadResource CompleteLoadResource { get { return _completeLoadResource; } }
		public LoadPhysicsFlyweights LoadPhysicsFlyweights { get { return loadPhysicsFlyweights; } }
		public LoadLanguageFlyweights LoadLanguageFlyweights { get { return loadLanguageFlyweights; } }
		public TitleControl TitleControl { get { return titleControl; } }
		public ServerJoin ServerJoin { get { return _serverJoin; } }
		public ToyWithdrawal ToyWithdrawal { get { return toyWithdrawal; } }
	}	// class Static
}	// namespace NGameProcess.NTitle.NState
namespace NGameProcess.NTitle.NStatic {
	using System;
	using UnityEngine;
	internal static class Updater {
		public static void Update() {
			var State = NGameObject.NObject.Static.Instance.Title.State;
			// With no current state there is nothing to update.
			if(null == State) {
				return;
			}
			var Next = State.OnUpdate();
			// Reference comparison, so a state that returns itself leaves the stored state
			// untouched.
			if(State != Next) {
				NGameObject.NObject.Static.Instance.Title.State = Next;
			}
		}
		public static void FixedUpdate() {
		}
		public static void LateUpdate() {
		}
	}	// class Updater
}	// namespace NGameProcess.NTitle.NStatic
