/*
 * Posts a Join.QA_BuyCharacterSlot packet with no payload beyond its protocol code on the shared
 * entity channel; Send constructs and executes it in one call.
 */
namespace Logic.NPerform.NGame.NJoin
{
	public class QA_BuyCharacterSlot : ICommand
	{
		public QA_BuyCharacterSlot()
		{
		}

		public string Description
		{
			get
			{
				return string.Format("NJoin.QA_BuyCharacterSlot", new object[0]);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Join.QA_BuyCharacterSlot);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_BuyCharacterSlot self = new QA_BuyCharacterSlot();
			self.Execute();
		}
	}
}
