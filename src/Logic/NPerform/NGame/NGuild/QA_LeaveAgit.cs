/*
 * Leaves the guild hideout and names an infra index to return to. Execute posts that index and
 * then installs an away callback. When the channel is left, the callback reports through the guild
 * event handler's OnLeaveAgitAway instead of resending.
 */
using Swift.Infra.Network.Packet;
using NEvent      = Logic.NEvent.Static;
using ICommand    = Logic.NPerform.ICommand;
using IAwayCallback = Logic.NFeature.GameServer.IAwayCallback;

namespace Logic.NPerform.NGame.NGuild
{
	// 길드 사용중인 아지트를 떠남
	public class QA_LeaveAgit : ICommand
	{
		private ushort returnInfraIndex = 0;

		public QA_LeaveAgit(ushort returnInfraIndex)
		{
			this.returnInfraIndex = returnInfraIndex;
		}

		public string Description { get { return string.Format("Guild.QA_LeaveAgit : {0}", returnInfraIndex); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_LeaveAgit);
			writer.Write(returnInfraIndex);
			Static.Entity.Channel.Post(writer);
			// This replaces any earlier away callback, including one set by an earlier hideout
			// entry.
			Static.Entity.GameServer.AwayCallback = new AwayCallback();
		}

		public static void Send(ushort returnInfraIndex)
		{
			QA_LeaveAgit that = new QA_LeaveAgit(returnInfraIndex);
			that.Execute();
		}

		private class AwayCallback : IAwayCallback
		{
			public AwayCallback()
			{
			}

			public void OnChannelAway()
			{
				// Only the handler is notified; the return index is not kept in the callback.
				Logic.NEvent.Static.GameGuild.OnLeaveAgitAway();
			}
		}
	}
}
