// Stands in for the game server's in-app purchases (Logic.NProtocol.NState.NRun.NPurchase, and
// NOperate's read of the purchase list): lists the cristal products that the app store sells, each
// by its store code and the event package it belongs to. What a store would charge for them and
// whether it was paid is the store's (the billing plug-in's) answer, not the server's.
// The store type the client names is taken; no event package is sold (its table has no rows).
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game;

namespace GameServer.Parts
{
    public class Purchase : IPart
    {
        /// <summary>
        /// One product: its index, its store code and its event package's index.
        /// </summary>
        public class Product
        {
            public uint Index;
            public string StoreCode;
            public int EventPackageIndex;
        }

        public static readonly List<Product> ProductList = new List<Product>
        {
            new Product { Index = 23400, StoreCode = "cristal_100", EventPackageIndex = 23400 },
            new Product { Index = 23401, StoreCode = "cristal_500", EventPackageIndex = 23401 },
        };

        public const string Version = "1";

        public void Register(Server server)
        {
            server.Game(Code.Operate.QA_ReadPurchase, QA_ReadPurchase);
            server.Game(Code.Purchase.QA_StoreType, QA_StoreType);
            server.Game(Code.Operate.QA_ReadEventPackage, QA_ReadEventPackage);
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
        /// The version of the event package table: the stand-in sells none, so it has no rows.
        /// </summary>
        public const string EventPackageVersion = "none";

        /// <summary>
        /// The event package table, unless the client holds its version already.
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
            writer.Write(0u);
            session.Send(writer);
            return string.Format("no event package, version {0} (client had \"{1}\")", EventPackageVersion, version);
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
    }
}
