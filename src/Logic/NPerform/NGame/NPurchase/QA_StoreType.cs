/*
 * Posts a packet under a raw numeric opcode holding one store type byte; Send constructs the
 * command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NPurchase
{
	public class QA_StoreType : ICommand
	{
		private byte storeType;

		public string Description
		{
			get
			{
				return string.Format("NCristalShop.QA_StoreType : {0}", storeType);
			}
		}

		public QA_StoreType(byte storeType)
		{
			this.storeType = storeType;
		}

		public void Execute()
		{
			Writer writer = new Writer(268637219u);
			// The byte is sent unchanged.
			writer.Write(storeType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte storeType)
		{
			QA_StoreType command = new QA_StoreType(storeType);
			command.Execute();
		}
	}
}
