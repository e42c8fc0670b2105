/*
 * Requests entry to the guild hideout at a place index. Execute posts the index and then installs
 * an away callback on the game server. When the channel is left, that callback does not resend; it
 * reports through the guild event handler's OnEnterAgitAway.
 */
using Swift.Infra.Network.Packet;
using NEvent      = Logic.NEvent.Static;
using ICommand    = Logic.NPerform.ICommand;
using IAwayCallback = Logic.NFeature.GameServer.IAwayCallback;

namespace Logic.NPerform.NGame.NGuild
{
	// 길드 사용한 아지트 입장
	public class QA_EnterAgit : ICommand
	{
		private ushort placeIndex = 0;

		public QA_EnterAgit(ushort placeIndex)
		{
			this.placeIndex = placeIndex;
		}

		public string Description { get { return string.Format("Guild.QA_EnterAgit : {0}", placeIndex); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_EnterAgit);
			writer.Write(placeIndex);
			Static.Entity.Channel.Post(writer);
			// This replaces any earlier away callback, so a pending replay from another command is
			// dropped.
			Static.Entity.GameServer.AwayCallback = new AwayCallback();
		}

		/// <summary>
		/// The argument named npcIndex is passed straight through and sent as the place index.
		/// </summary>
		public static void Send(ushort npcIndex)
		{
			QA_EnterAgit that = new QA_EnterAgit(npcIndex);
			that.Execute();
		}

		private class AwayCallback : IAwayCallback
		{
			public AwayCallback()
			{
			}

			public void OnChannelAway()
			{
				Logic.NEvent.Static.GameGuild.OnEnterAgitAway();
			}
		}
	}
}
