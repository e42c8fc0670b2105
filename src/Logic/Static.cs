/*
 * Holds process-wide singletons for the logic layer: the network facade, the entity, error and
 * hot-time objects, and an optional developer connection setting. The facade and the three state
 * objects are created when the class is first used. The Construct object and the dev connection
 * start as null and are set only by Construct() and SetDevConnection().
 */
using Logic;

using UnityEngine;

using Swift;
using Swift.Infra;
using Swift.Infra.NFlyweight;

namespace Logic
{
	public static partial class Static
	{
		/// <summary>
		/// Read-only bundle of login and game server endpoints plus a fake id, all set once through
		/// the constructor.
		/// </summary>
		public class DevConnection
		{
			public DevConnection(string loginIP, ushort loginPort, string gameIP, ushort gamePort, string fakeID)
			{
				LoginIP = loginIP;
				LoginPort = loginPort;
				GameIP = gameIP;
				GamePort = gamePort;
				FakeID = fakeID;
			}

			public string FakeID { get; private set; }
			public string LoginIP { get; private set; }
			public ushort LoginPort { get; private set; }
			public string GameIP { get; private set; }
			public ushort GamePort { get; private set; }
		}

		#region Fields

		private static Construct construct = null;
		private static Swift.Infra.IFacade infra = new Swift.Infra.Network.ManualFacade();
		private static Entity entity = new Entity();
		private static Error error = new Error();
		private static HotTime hotTime = new HotTime();

		/// <summary>
		/// Null until SetDevConnection is called, so callers of GetDevConnection must handle null.
		/// </summary>
		private static DevConnection devConnection = null;
		#endregion

		public static Swift.Infra.IFacade Infra
		{
			get { return infra; }
		}

		public static Entity Entity
		{
			get { return entity; }
		}

		public static Error Error
		{
			get { return error; }
		}

		public static HotTime HotTime
		{
			get { return hotTime; }
		}

		public static void SetDevConnection(string loginIP, ushort loginPort, string gameIP, ushort gamePort, string fakeID)
		{
            devConnection = new DevConnection(loginIP, loginPort, gameIP, gamePort, fakeID);
			// Logs every value passed in, including the fake id.
			Trace.WriteLine(string.Format("SetDevConnection : LOGIN {0}:{1} / GAME {2}:{3} / FAKEID {4}", 
				loginIP, loginPort, gameIP, gamePort, fakeID));
		}

		public static DevConnection GetDevConnection()
		{
			return devConnection;
		}

		/// <summary>
		/// Each call replaces any earlier Construct instance with a new one.
		/// </summary>
		public static void Construct()
		{
			construct = new Construct();
		}
        /// <summary>
        /// True until Construct() has run at least once.
        /// </summary>
        public static bool NullConstruct
        {
            get
            {
                if (construct == null)
                    return true;
                return false;
            }
        }
	}
}
