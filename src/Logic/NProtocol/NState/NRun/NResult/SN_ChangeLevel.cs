/*
 * Applies a level change for an agent other than the local user. It reads the handle and new
 * level, then looks up that level's JobLevel table row in the agent's job. It stores the row as
 * the agent's player level, sets the battler's numeric level, and raises the change event. An
 * unknown agent produces a warning.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_ChangeLevel : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_ChangeLevel; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 olive;
			UInt16 level;
			
			readable = reader.Read(out olive);
			readable = reader.Read(out level);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			if(olive == Logic.Static.Entity.User.Handle) {
			}
			else {
				Player.IAgent agent = Player.NAgent.Static.Container.Search(olive);
				if(null != agent) {
					
					Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight levelInfo = null;
					
					Boolean levelFind = agent.Property.Player.Job.LevelTree.TryGetValue( level, out levelInfo );
					Swift.Infra.Trace.Assert(levelFind == assert);
					
					// Player.Level holds the table row and Battler.Level holds the plain number;
					// both are set so they stay in step.
					agent.Property.Player.Level = levelInfo;
					agent.Property.Battler.Level = level;
					
					Logic.NEvent.Static.GameResult.OnChangeLevel(agent, level);
				}
				else {
					Logic.NEvent.Static.Base.OnWarning("Result.SN_ChangeLevel not exist agent " + olive);
				}
			}
		}
	}
}
