/*
 * Sends one ulong item number under the QA_UseClearSkillPoint code; Execute writes it and posts it
 * on Logic.Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseClearSkillPoint : ICommand
	{
		private ulong itemNo;

		public QA_UseClearSkillPoint(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseClearSkillPoint : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseClearSkillPoint);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_UseClearSkillPoint that = new QA_UseClearSkillPoint(itemNo);
			that.Execute();
		}
	}
}
