/*
 * Posts a deposit request that carries a single int amount, and Send builds the command and
 * executes it at once.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_DepositMoney : ICommand
	{	
		public string Description { get { return string.Format("Item.CQ_DepositMoney : {0}", money); } }
		
		private int		money;

		public CQ_DepositMoney( int money )
		{
			this.money = money;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_DepositMoney);

			// money is signed and not checked here, so zero or negative amounts go into the packet
			// exactly as given.
			writer.Write(money);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send( int money )
		{
			CQ_DepositMoney cmd = new CQ_DepositMoney(money);
			cmd.Execute();

		}
	} 
}
