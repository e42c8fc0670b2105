/*
 * Posts a request to sell the whole item named by a ulong handle, through Send followed
 * immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_SellTotal : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_SellTotal : {0}", itemHandle); } }
		
		private ulong itemHandle;
		
		public CQ_SellTotal( ulong itemHandle)
		{
			
			this.itemHandle = itemHandle;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_SellTotal);

			// Only the handle is sent: no amount is included, unlike CQ_SellAmount.
			writer.Write(itemHandle);

			Static.Entity.Channel.Post(writer);
		}   

		public static void Send(ulong itemHandle )
		{
			CQ_SellTotal cmd = new CQ_SellTotal(itemHandle);
			cmd.Execute();
		}
	}  
}
