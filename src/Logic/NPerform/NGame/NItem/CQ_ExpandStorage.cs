/*
 * Posts a request to expand a storage, identified by one ushort index, through Send followed
 * immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_ExpandStorage : ICommand
	{	
		/// <summary>
		/// Concatenation turns the ushort into text: for example, storageIndex 3 gives
		/// "Item.CQ_ExpandStorage : 3".
		/// </summary>
		public string Description { get { return "Item.CQ_ExpandStorage : " + storageIndex; } }
		
		private ushort storageIndex;
		
		public CQ_ExpandStorage( ushort storageIndex )
		{
			
			this.storageIndex = storageIndex;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_ExpandStorage);

			writer.Write(storageIndex);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send( ushort storageIndex )
		{
			CQ_ExpandStorage cmd = new CQ_ExpandStorage(storageIndex);
			cmd.Execute();

		}
	} 
}
