/*
 * Posts a money withdrawal request that holds a single signed int amount. Send builds the command
 * and executes it immediately.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_WithdrawalMoney : ICommand
	{
		/// <summary>
		/// This is a signed int, so zero or negative amounts pass through unchanged; nothing here
		/// bounds the value.
		/// </summary>
		private int money;

		public CQ_WithdrawalMoney(int money)
		{
			this.money = money;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_WithdrawalMoney : {0}", this.money);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_WithdrawalMoney);
			writer.Write<int>(this.money);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int money)
		{
			CQ_WithdrawalMoney command = new CQ_WithdrawalMoney(money);
			command.Execute();
		}
	}
}
