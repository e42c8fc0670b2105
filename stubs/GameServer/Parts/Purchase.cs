// Stands in for the game server's in-app purchases (Logic.NProtocol.NState.NRun.NPurchase, and
// NOperate's reads of the purchase list and the event packages): lists the products that the app
// store sells (the server's own `Purchase` sheet: store code, event package, its sort and cristals),
// each in an event package of its sort (its description the row's, else its title); approves an order for one, and takes the store's receipt
// (CN_ReceiptOpen/CN_ReceiptData) and its report (QA_Purchase): a receipt whose purchase names the
// order and its product gives the product's cristals to the account, once. What a store charges and
// whether it was paid is the store's (the billing plug-in's) answer, not the server's.
// The store type the client names is taken.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game;

namespace GameServer.Parts
{
    public class Purchase : IPart
    {
        /// <summary>
        /// One product: its index, its store code, its event package's index and sort, its cristals.
        /// </summary>
        public class Product
        {
            public uint Index;
            public string StoreCode;
            public int EventPackageIndex;
            public int Sort;
            public long Cristal;
            public string Title;
            public string Description;
        }

        /// <summary>
        /// An approved order: the account that asked and the product it buys.
        /// </summary>
        private class Order
        {
            public Account Account;
            public Product Product;
        }

        public static readonly List<Product> ProductList = ReadProducts();

        private static List<Product> ReadProducts()
        {
            List<Product> list = new List<Product>();
            foreach (Dictionary<string, string> row in Sheet.Read("Purchase"))
            {
                list.Add(new Product
                {
                    Index = uint.Parse(row["Index"]),
                    StoreCode = row["Code"],
                    EventPackageIndex = int.Parse(row["EventPackageIndex"]),
                    Sort = (int)Enum.Parse(typeof(Logic.NTable.NDynamic.EventPackage.ESort), row["Sort"]),
                    Cristal = long.Parse(row["Cristal"]),
                    Title = row["Title"],
                    // The package's own text (a layout a popup reads); a row without one gives its title.
                    Description = row.TryGetValue("Description", out string description) && "" != description ? description : row["Title"],
                });
            }
            return list;
        }

        public const string Version = "1";

        private long lastOrderNo;
        private Dictionary<long, Order> orders = new Dictionary<long, Order>();
        // The receipt a session sends in parts: its purchase data (0) and signature (1).
        private Dictionary<Session, List<byte>[]> receipts = new Dictionary<Session, List<byte>[]>();

        public void Register(Server server)
        {
            server.Game(Code.Operate.QA_ReadPurchase, QA_ReadPurchase);
            server.Game(Code.Purchase.QA_StoreType, QA_StoreType);
            server.Game(Code.Operate.QA_ReadEventPackage, QA_ReadEventPackage);
            server.Game(Code.Purchase.QA_Approval, QA_Approval);
            server.Game(Code.Purchase.CN_ReceiptOpen, CN_ReceiptOpen);
            server.Game(Code.Purchase.CN_ReceiptData, CN_ReceiptData);
            server.Game(Code.Purchase.QA_Purchase, QA_Purchase);
            server.OnClose(session => receipts.Remove(session));
        }

        /// <summary>
        /// The store the client buys in (Logic.NProtocol.Code.StoreType), taken as it says.
        /// </summary>
        private string QA_StoreType(Session session, Reader reader)
        {
            byte storeType;
            reader.Read(out storeType);
            session.Send(Session.Ack(Code.Purchase.QA_StoreType));
            System.Reflection.FieldInfo name = System.Array.Find(typeof(Logic.NProtocol.Code.StoreType).GetFields(), field => storeType.Equals(field.GetValue(null)));
            return string.Format("store type {0} ({1})", storeType, null == name ? "unknown" : name.Name);
        }

        /// <summary>
        /// The version of the event package table: a package a product, of the product's sort.
        /// </summary>
        public const string EventPackageVersion = "1";

        /// <summary>
        /// The event package table, unless the client holds its version already: each product's
        /// package, with no conditions and no count limit, on sale at any time.
        /// </summary>
        private string QA_ReadEventPackage(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(Code.Operate.QA_ReadEventPackage);
            if (EventPackageVersion == version)
            {
                writer.Write(false);
                session.Send(writer);
                return "the client's table is current";
            }
            writer.Write(true);
            writer.Write(EventPackageVersion);
            writer.Write((uint)ProductList.Count);
            foreach (Product product in ProductList)
            {
                writer.Write(product.EventPackageIndex);
                writer.Write(product.Sort);
                for (int i = 0; i < 9; i++)
                {
                    writer.Write(0);          // level, job and gender conditions; count limit index, count, buyer, durations
                }
                writer.Write(1u);
                writer.Write((int)product.Index);
                writer.Write(DateTime.MinValue);
                writer.Write(DateTime.MaxValue);
                writer.Write(product.Description);
            }
            session.Send(writer);
            return string.Format("{0} event package(s), version {1} (client had \"{2}\")", ProductList.Count, EventPackageVersion, version);
        }

        private string QA_ReadPurchase(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(Code.Operate.QA_ReadPurchase);
            writer.Write(true);
            writer.Write(Version);
            writer.Write((uint)ProductList.Count);
            foreach (Product product in ProductList)
            {
                writer.Write(product.Index);
                writer.Write(product.StoreCode);
                writer.Write(product.EventPackageIndex);
            }
            session.Send(writer);
            return string.Format("{0} products, version {1} (client had \"{2}\")", ProductList.Count, Version, version);
        }

        /// <summary>
        /// An order for a product of its package: its number and the product's store code, with
        /// which the client asks the store.
        /// </summary>
        private string QA_Approval(Session session, Reader reader)
        {
            uint purchaseIndex;
            int productIndex;
            reader.Read(out purchaseIndex);
            reader.Read(out productIndex);
            Product product = ProductList.Find(each => each.Index == purchaseIndex);
            if (null == product || productIndex != (int)product.Index || null == session.Character)
            {
                return session.Refuse(Code.Purchase.QA_Approval, World.ErrorUnknown, "no product " + purchaseIndex + "/" + productIndex);
            }
            long orderNo = ++lastOrderNo;
            orders.Add(orderNo, new Order { Account = session.Account, Product = product });
            Writer writer = Session.Ack(Code.Purchase.QA_Approval);
            writer.Write(orderNo);
            writer.Write(product.StoreCode);
            session.Send(writer);
            return string.Format("{0} orders {1} ({2} cristals), order {3}", session.Character.Name, product.StoreCode, product.Cristal, orderNo);
        }

        /// <summary>
        /// A receipt's start: how many parts its purchase data and its signature come in.
        /// </summary>
        private string CN_ReceiptOpen(Session session, Reader reader)
        {
            byte purchaseCount;
            byte signatureCount;
            reader.Read(out purchaseCount);
            reader.Read(out signatureCount);
            receipts[session] = new List<byte>[] { new List<byte>(), new List<byte>() };
            return string.Format("receipt in {0} + {1} part(s)", purchaseCount, signatureCount);
        }

        /// <summary>
        /// A part of the receipt's purchase data (0) or signature (1).
        /// </summary>
        private string CN_ReceiptData(Session session, Reader reader)
        {
            byte dataIndex;
            ushort size;
            reader.Read(out dataIndex);
            reader.Read(out size);
            byte[] bytes = new byte[size];
            reader.read(bytes);
            List<byte>[] receipt;
            if (false == receipts.TryGetValue(session, out receipt) || 1 < dataIndex)
            {
                return "no receipt open";
            }
            receipt[dataIndex].AddRange(bytes);
            return string.Format("receipt part {0}, {1} bytes", dataIndex, size);
        }

        /// <summary>
        /// The client's report of a store purchase: paid when the receipt's purchase names this
        /// order and its product as bought; the product's cristals go to the account, the client
        /// is told its cristals, then the order's end.
        /// </summary>
        private string QA_Purchase(Session session, Reader reader)
        {
            bool dev;
            long orderNo;
            string country, currency, price, productID, transactionID;
            int restoreType;
            reader.Read(out dev);
            reader.Read(out orderNo);
            reader.Read(out country);
            reader.Read(out currency);
            reader.Read(out price);
            reader.Read(out productID);
            reader.Read(out transactionID);
            reader.Read(out restoreType);

            Order order;
            if (false == orders.TryGetValue(orderNo, out order) || order.Account != session.Account || productID != order.Product.StoreCode)
            {
                return Unpaid(session, orderNo, "no order " + orderNo + " of " + productID);
            }
            Dictionary<string, string> purchase = ReceiptPurchase(session);
            if (null == purchase || GetValue(purchase, "developerPayload") != orderNo.ToString() || GetValue(purchase, "productId") != productID
                || GetValue(purchase, "purchaseState") != "0")
            {
                return Unpaid(session, orderNo, "order " + orderNo + " has no receipt of its purchase");
            }
            orders.Remove(orderNo);
            receipts.Remove(session);
            Account account = session.Account;
            account.Cash += order.Product.Cristal;

            Writer cash = new Writer(Code.Purchase.SN_UpdateCash);
            cash.Write(account.Cash);
            session.Send(cash);
            Writer writer = Session.Ack(Code.Purchase.QA_Purchase);
            writer.Write(orderNo);
            session.Send(writer);
            return string.Format("{0} is paid order {1} for {2} ({3} {4}): {5} cristals, cristals {6}", null == session.Character ? account.ID : session.Character.Name,
                orderNo, productID, price, currency, order.Product.Cristal, account.Cash);
        }

        /// <summary>
        /// The refusal that QA_Purchase's handler reads: the failure, then the order it is about.
        /// </summary>
        private static string Unpaid(Session session, long orderNo, string why)
        {
            Writer writer = new Writer(Code.Purchase.QA_Purchase);
            writer.Write((byte)Logic.NProtocol.Code.Ack.EResult.ServerError);
            writer.Write(World.ErrorUnknown);
            writer.Write(orderNo);
            session.Send(writer);
            return "refused, " + why;
        }

        /// <summary>
        /// The purchase data of the receipt the session sent (the store's purchase JSON), or null.
        /// </summary>
        private Dictionary<string, string> ReceiptPurchase(Session session)
        {
            List<byte>[] receipt;
            if (false == receipts.TryGetValue(session, out receipt))
            {
                return null;
            }
            byte[] bytes = receipt[0].ToArray();
            int length = Array.IndexOf(bytes, (byte)0);
            string json = Swift.Infra.IO.Text.Encoding.GetString(bytes, 0, 0 > length ? bytes.Length : length);
            try
            {
                return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(json);
            }
            catch (System.Text.Json.JsonException)
            {
                return null;
            }
        }

        private static string GetValue(Dictionary<string, string> tree, string key)
        {
            string value;
            return tree.TryGetValue(key, out value) ? value : null;
        }
    }
}
