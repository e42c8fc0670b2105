/*
 * Posts a bag expansion request. The packet carries only its code with no payload, and Send
 * creates and runs the command in one step.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_ExpandBag : ICommand
	{
		public QA_ExpandBag()
		{
		}

		public string Description
		{
			get
			{
				return string.Format("{0}", "Item.QA_ExpandBag");
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_ExpandBag);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_ExpandBag command = new QA_ExpandBag();
			command.Execute();
		}
	}
}
