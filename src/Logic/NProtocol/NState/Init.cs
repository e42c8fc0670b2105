/*
 * While reconnection is allowed, waits until the ticker passes the session's init tick plus 1000.
 * It then marks the session paused, or raises a repause event if the session is already paused,
 * and sends a login request built from session fields. Login.OnTick checks the same Session.Pause
 * flag before it sends QA_Away.
 */
using Logic.NPerform.NLogin;

namespace Logic.NProtocol.NState
{
    class Init : IState
    {
        public Init()
        {
            // constructor
        }

        public override string GetName()
        {
            return "Init";
        }

        public override void OnTick()
        {
            if (false == Logic.Static.Entity.Session.Reconnectable)
                return;
            // Example: with InitTick 5000, nothing happens until Tick reaches 6000.
            if (Swift.Infra.Static.Ticker.Tick < (Logic.Static.Entity.Session.InitTick + 1000L))
                return;

            if (Logic.Static.Entity.Session.Pause)
            {
                NEvent.Static.Base.OnRepause();
            }
            else
            {
                Logic.Static.Entity.Session.Pause = true;
            }

			// DevLogin selects the developer request, which sends DevToy in place of account
			// number, token, OS, market, country and locale.
			if (Logic.Static.Entity.Session.DevLogin)
				CN_IdLogin.SendDev( Logic.Static.Entity.Session.IP, Logic.Static.Entity.Session.Port, Logic.Static.Entity.Session.ClientVersion, Logic.Static.Entity.Session.AssetBundleVersion, Logic.Static.Entity.Session.ID, Logic.Static.Entity.Session.DevToy, Logic.Static.Entity.Session.DeviceInfo );
			else
				CN_IdLogin.SendToy(Logic.Static.Entity.Session.IP, Logic.Static.Entity.Session.Port, Logic.Static.Entity.Session.ClientVersion, Logic.Static.Entity.Session.AssetBundleVersion, 
					Logic.Static.Entity.Session.ID, Logic.Static.Entity.Session.AccountNo, Logic.Static.Entity.Session.Token, Logic.Static.Entity.Session.DeviceInfo, (CN_IdLogin.OsType)Logic.Static.Entity.Session.OsType
					, (CN_IdLogin.MarketType)Logic.Static.Entity.Session.MarketType,Logic.Static.Entity.Session.Country,Logic.Static.Entity.Session.Locale );
        }
	}
}
