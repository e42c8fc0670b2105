/*
 * Posts a request to sell part of one stack, given by its item handle and an amount, through Send
 * followed immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_SellAmount : ICommand
	{	
		public string Description { get { return string.Format("Item.CQ_SellAmount : {0} / {1}", itemHandle, sellCount); } }
		
		private ulong	itemHandle;
		private ushort	sellCount;

		public CQ_SellAmount( ulong itemHandle, ushort sellCount )
		{
			
			this.itemHandle = itemHandle;
			this.sellCount = sellCount;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_SellAmount);

			// sellCount is a ushort, so at most 65535 can be requested in one packet, and it
			// follows the ulong handle.
			writer.Write( itemHandle );
			writer.Write( sellCount );

			Static.Entity.Channel.Post(writer);
		}   

		public static void Send( ulong itemHandle, ushort sellCount )
		{
			CQ_SellAmount cmd = new CQ_SellAmount( itemHandle, sellCount );
			cmd.Execute();
		}
	}  
}
