/*
 * Sends an eight-field purchase record in one packet under a raw numeric opcode. The constructor
 * stores every argument, Execute writes them in declaration order, and Send does both at once.
 * Description lists all eight values for tracing.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NPurchase
{
	public class QA_Purchase : ICommand
	{
		private bool dev;

		private long orderNo;

		private string country_code;

		private string currency_type;

		private string price;

		private string productID;

		private string transactionID;

		private int restoreType;

		public string Description
		{
			get
			{
				return string.Format("NCristalShop.QA_Purchase : {0} / {1} / {2} / {3} / {4} / {5} / {6} / {7}", new object[]
				{
					dev,
					orderNo,
					country_code,
					currency_type,
					price,
					productID,
					transactionID,
					restoreType
				});
			}
		}

		public QA_Purchase(bool dev, long orderNo, string country_code, string currency_type, string price, string productID, string transactionID, int restoreType)
		{
			this.dev = dev;
			this.orderNo = orderNo;
			this.country_code = country_code;
			this.currency_type = currency_type;
			this.price = price;
			this.productID = productID;
			this.transactionID = transactionID;
			// A null transaction ID becomes an empty string, so that slot always holds a string.
			// The other string fields are passed through as given.
			if (this.transactionID == null)
			{
				this.transactionID = string.Empty;
			}
			this.restoreType = restoreType;
		}

		public void Execute()
		{
			Writer writer = new Writer(268637218u);
			// The layout is a bool, a long, five strings and then an int.
			writer.Write(dev);
			writer.Write(orderNo);
			writer.Write(country_code);
			writer.Write(currency_type);
			writer.Write(price);
			writer.Write(productID);
			writer.Write(transactionID);
			writer.Write(restoreType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool dev, long orderNo, string country_code, string currency_type, string price, string productID, string transactionID, int restoreType)
		{
			QA_Purchase command = new QA_Purchase(dev, orderNo, country_code, currency_type, price, productID, transactionID, restoreType);
			command.Execute();
		}
	}
}
