/*
 * Requests the storage contents, using the shared Storage.Loading flag as a guard so that only one
 * read request is outstanding at a time.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Logic.NFeature.NProperty;
	using Swift.Infra.Network;

	public class QA_ReadStorage : ICommand
	{
		public QA_ReadStorage()
		{
		}

		public string Description
		{
			get
			{
				string @string = string.Format("{0} : ", "Item.QA_ReadStorage");
				return @string;
			}
		}

		public void Execute()
		{
			Storage storage = Static.Entity.User.Storage;
			// While Loading is true, later calls post nothing; this class sets the flag but never
			// clears it.
			if(storage.Loading)
			{
				return;
			}
			storage.Loading = true;
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_ReadStorage);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_ReadStorage command = new QA_ReadStorage();
			command.Execute();
		}
	}
}
