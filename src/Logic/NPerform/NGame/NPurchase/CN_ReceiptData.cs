/*
 * Splits receipt text into chunks and posts them as a series of packets: first a header packet
 * with the chunk count, then one packet per chunk in order. SendApple or SendGoogle sets one of
 * apple or google and executes, but only when Static.Entity.StoreType is 2 or 1 respectively. Each
 * string is encoded, given one extra byte for a zero terminator and cut into pieces of at most
 * 1000 bytes.
 */
using Swift.Infra.IO.Text;
using Swift.Infra.Network.Packet;
using System;

namespace Logic.NPerform.NGame.NPurchase
{
	public class CN_ReceiptData : ICommand
	{
		private class Apple
		{
			public string receiptData;
		}

		private class Google
		{
			public string purchaseData;

			public string signatureData;
		}

		private const ushort dataSizeLimit = 1000;

		private const ushort dataCountLimit = 20;

		private Apple apple;

		private Google google;

		public string Description
		{
			get
			{
				return string.Format("NCristalShop.CN_ReceiptData");
			}
		}

		public void Execute()
		{
			// This scratch array is reused for every full-size chunk that is not the last one;
			// partial and last chunks get their own array.
			byte[] buffer = new byte[1000];
			if (apple != null)
			{
				byte[] receiptBytes = Encoding.GetBytes(apple.receiptData);
				// The +1 reserves the terminator. Example: a 2499-byte receipt gives 2500, so two
				// full thousands plus a remainder make 3 chunks of 1000, 1000 and 500 bytes.
				int receiptSize = receiptBytes.Length + 1;
				byte receiptCount = (byte)(receiptSize / 1000);
				if (receiptSize % 1000 != 0)
				{
					receiptCount++;
				}
				// Nothing is posted when the count is zero or above 20, and only the second case
				// is traced.
				if (receiptCount == 0)
				{
					return;
				}
				if (receiptCount > 20)
				{
					Logic.NSystem.Static.Trace.WriteLine("CN_ReceiptData Fail Wrong PacketCount : " + receiptCount);
					return;
				}
				// The header announces the chunk count before any chunk is posted, so the header
				// must go first.
				Writer writer = new Writer(268637296u);
				writer.Write(receiptCount);
				Static.Entity.Channel.Post(writer);
				for (int i = 0; i < receiptCount; i++)
				{
					ushort chunkSize = 1000;
					// The last chunk takes the remainder, and when the size is an exact multiple
					// of 1000 it is a full 1000.
					if (i == receiptCount - 1)
					{
						chunkSize = (ushort)(receiptSize - i * 1000);
					}
					byte[] chunk = buffer;
					// The last chunk always gets its own array, with the final byte zeroed and one
					// byte fewer copied. In the example above, the 500-byte chunk holds source
					// bytes 2000 to 2498 followed by 0.
					if (chunkSize != 1000 || i == receiptCount - 1)
					{
						chunk = new byte[chunkSize];
						chunk[chunkSize - 1] = 0;
						System.Array.Copy(receiptBytes, i * 1000, chunk, 0, chunkSize - 1);
					}
					else
					{
						System.Array.Copy(receiptBytes, i * 1000, chunk, 0, chunkSize);
					}
					Writer subWriter = new Writer(268637297u);
					// Each chunk packet carries its length and then its bytes; on this path no
					// data index is written.
					subWriter.Write(chunkSize);
					subWriter.write(chunk);
					Static.Entity.Channel.Post(subWriter);
				}
				return;
			}
			if (google != null)
			{
				byte[] purchaseBytes = Encoding.GetBytes(google.purchaseData);
				int purchaseSize = purchaseBytes.Length + 1;
				byte[] signatureBytes = Encoding.GetBytes(google.signatureData);
				int signatureSize = signatureBytes.Length + 1;
				byte purchaseCount = (byte)(purchaseSize / 1000);
				if (purchaseSize % 1000 != 0)
				{
					purchaseCount++;
				}
				byte signatureCount = (byte)(signatureSize / 1000);
				if (signatureSize % 1000 != 0)
				{
					signatureCount++;
				}
				// Both strings must produce chunks and both counts must stay within 20, or nothing
				// at all is posted.
				if (purchaseCount == 0 || signatureCount == 0)
				{
					return;
				}
				if (purchaseCount > 20 || signatureCount > 20)
				{
					Logic.NSystem.Static.Trace.WriteLine("CN_ReceiptData Fail Wrong PacketCount : " + purchaseCount + ", " + signatureCount);
					return;
				}
				Writer writer = new Writer(268637296u);
				writer.Write(purchaseCount);
				writer.Write(signatureCount);
				Static.Entity.Channel.Post(writer);
				for (int j = 0; j < purchaseCount; j++)
				{
					ushort chunkSize = 1000;
					if (j == purchaseCount - 1)
					{
						chunkSize = (ushort)(purchaseSize - j * 1000);
					}
					byte[] chunk = buffer;
					if (chunkSize != 1000 || j == purchaseCount - 1)
					{
						chunk = new byte[chunkSize];
						chunk[chunkSize - 1] = 0;
						System.Array.Copy(purchaseBytes, j * 1000, chunk, 0, chunkSize - 1);
					}
					else
					{
						System.Array.Copy(purchaseBytes, j * 1000, chunk, 0, chunkSize);
					}
					// Index 0 marks purchase chunks, and the signature loop below uses 1.
					byte dataIndex = 0;
					Writer subWriter = new Writer(268637297u);
					subWriter.Write(dataIndex);
					subWriter.Write(chunkSize);
					subWriter.write(chunk);
					Static.Entity.Channel.Post(subWriter);
				}
				// Signature chunks are posted after every purchase chunk and are cut and
				// terminated in the same way.
				for (int k = 0; k < signatureCount; k++)
				{
					ushort chunkSize = 1000;
					if (k == signatureCount - 1)
					{
						chunkSize = (ushort)(signatureSize - k * 1000);
					}
					byte[] chunk = buffer;
					if (chunkSize != 1000 || k == signatureCount - 1)
					{
						chunk = new byte[chunkSize];
						chunk[chunkSize - 1] = 0;
						System.Array.Copy(signatureBytes, k * 1000, chunk, 0, chunkSize - 1);
					}
					else
					{
						System.Array.Copy(signatureBytes, k * 1000, chunk, 0, chunkSize);
					}
					byte dataIndex = 1;
					Writer subWriter = new Writer(268637297u);
					subWriter.Write(dataIndex);
					subWriter.Write(chunkSize);
					subWriter.write(chunk);
					Static.Entity.Channel.Post(subWriter);
				}
			}
		}

		public static void SendApple(string receiptData)
		{
			if (Static.Entity.StoreType != 2)
			{
				return;
			}
			CN_ReceiptData command = new CN_ReceiptData();
			command.apple = new Apple();
			command.apple.receiptData = receiptData;
			command.Execute();
		}

		public static void SendGoogle(string purchaseData, string signatureData)
		{
			if (Static.Entity.StoreType != 1)
			{
				return;
			}
			CN_ReceiptData command = new CN_ReceiptData();
			command.google = new Google();
			command.google.purchaseData = purchaseData;
			command.google.signatureData = signatureData;
			command.Execute();
		}
	}
}
