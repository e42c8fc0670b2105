// Stands in for the game server's in-app purchases (Logic.NProtocol.NState.NRun.NPurchase, and
// NOperate's read of the purchase list): lists the cristal products that the app store sells, each
// by its store code and the event package it belongs to. What a store would charge for them and
// whether it was paid is the store's (the billing plug-in's) answer, not the server's.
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
