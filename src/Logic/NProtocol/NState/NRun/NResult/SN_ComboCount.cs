/*
 * Replaces the local user's combo count with the server's value and raises an event with the old
 * and new counts, so listeners can tell a rise from a reset, such as 5 followed by 0.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	public class SN_ComboCount : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_ComboCount; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			Int32 comboCount;
			
			readable = reader.Read(out comboCount);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			Int32 previousValue = Logic.Static.Entity.User.Combo.ComboCount;
			Logic.Static.Entity.User.Combo.ComboCount = comboCount;
			
			Logic.NEvent.Static.GameResult.OnComboCount(previousValue, comboCount);
		}
	}
}
