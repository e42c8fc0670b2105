/*
 * Handles an error notice carrying two flags. Each flag that is true raises a GameUser
 * notification with its own fixed key, so one notice can raise zero, one or both notifications.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;


namespace Logic.NProtocol.NState.NRun.NOperate
{
	//  =============================================================================
	///<summary>
	/// [SN_Error] 본인만 보이는 에러처리 프로토콜
	///</summary>
	//  =============================================================================
	class SN_Error : IPacket
	{
		//  =========================================================================
		public SN_Error()
		{
		}
		//  =========================================================================
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Operate.SN_Error; }
		}
		//  =========================================================================
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;

			bool createError;
			// Payload order is createError, then destroyError; the read results are not checked
			// here.
			read = reader.Read(out createError);

			bool destroyError;
			read = reader.Read(out destroyError);

			// The flags are tested independently, so when both are true the create notification
			// goes out before the destroy one.
			if (createError)
				Logic.NEvent.Static.GameUser.OnNotify("StarForceField_RuneCreate");

			if (destroyError)
				Logic.NEvent.Static.GameUser.OnNotify("StarForceField_RuneDestroy");
		}
		//  =========================================================================
	}
}
