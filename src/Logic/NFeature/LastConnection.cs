/*
 * Records where the client was last connected: nowhere, a login server, or a game server with its
 * infra index. SetEmpty changes only the type, so IP, Port and InfraIndex keep their last values,
 * and ServerType is what tells whether they apply.
 */
namespace Logic.NFeature
{
	public class LastConnection
	{
		public enum EServerType
		{
			Empty,
			LoginServer,
			GameServer,
		}
		public EServerType ServerType
		{
			get { return serverType; }
		}
		public string			IP
		{
			get { return ip; }
		}
		public ushort			Port
		{
			get { return port; }
		}
		public ushort			InfraIndex
		{
			get { return infraIndex; }
		}
		public void				SetEmpty()
		{
			serverType = EServerType.Empty;
		}
		public void				SetLoginServer(string ip, ushort port)
		{
			serverType = EServerType.LoginServer;
			this.ip = ip;
			this.port = port;
		}
		/// <summary>
		/// InfraIndex is set only here; after SetLoginServer it still holds the previous game
		/// server's value.
		/// </summary>
		public void				SetGameServer(string ip, ushort port, ushort infraIndex)
		{
			serverType = EServerType.GameServer;
			this.ip = ip;
			this.port = port;
			this.infraIndex = infraIndex;
		}

		private EServerType		serverType = EServerType.Empty;
		private string			ip;
		private ushort			port;
		private ushort			infraIndex;
	}
}
