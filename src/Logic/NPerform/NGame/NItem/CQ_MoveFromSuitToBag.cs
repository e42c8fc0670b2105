/*
 * Posts a request to move a suit item back to the bag, identified only by its ulong handle.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_MoveFromSuitToBag : ICommand
	{
		public string Description { get { return string.Format("Party.CQ_MoveFromSuitToBag : {0}", itemHandle); } }
		
		private ulong itemHandle;
		
		public CQ_MoveFromSuitToBag( ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_MoveFromSuitToBag);

			// Only the handle is sent: no target position is given, unlike CQ_MoveFromBagToSuit.
			writer.Write(itemHandle);

			Static.Entity.Channel.Post(writer);
		}
		public static void Send(ulong itemHandle)
		{
			CQ_MoveFromSuitToBag cmd = new CQ_MoveFromSuitToBag(itemHandle);
			cmd.Execute();

		}
	} 
}
