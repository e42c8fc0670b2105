/*
 * Invites a guild member to an expedition. The guild number, character number and character name
 * are written in that order onto a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 07. 길드원 초대
	public class QA_InviteGuilder : ICommand
	{
		private ulong guildNo        = 0;
		private ulong charNo         = 0;
		private string charName      = "";

		public QA_InviteGuilder(ulong guildNo, ulong charNo, string charName)
		{
			this.guildNo = guildNo;
			this.charNo = charNo;
			this.charName = charName;
		}

		public string Description
		{
			// The log text carries no argument values.
			get { return string.Format("Expedition.QA_InviteGuilder : "); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_InviteGuilder);
			// Both ulongs come first, then the name string; reordering these writes changes the
			// packet layout.
			writer.Write(guildNo);
			writer.Write(charNo);
			writer.Write(charName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong guildNo, ulong charNo, string charName)
		{
			QA_InviteGuilder that = new QA_InviteGuilder(guildNo, charNo, charName);
			that.Execute();
		}
	}
}
