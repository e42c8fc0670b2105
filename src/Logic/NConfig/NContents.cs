/*
 * Records which content versions are enabled: Container.Deserialize fills a set of uint codes from
 * a packet reader, and IsEnableVersion checks an EType's numeric value against it, reached through
 * the NContents.Static singleton.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using System.Collections.Generic;

namespace Logic.NConfig
{
    public class NContents
    {
        public NContents() { }


        public class Container
        {
            public enum EType
            {
                AssociationLevel = 0x02,
                MiniDungeonImproving = 0x04,
                Blessing = 0x05,
                Jewel = 0x06,
                EventQuest = 0x7,
                AuctionUpDownPriceDelete = 0x08,
                Aran = 0x09,
                MiniDungeonInGameBuff = 0x0A,
                LaunchingEvent = 0x0B,
                GuildReform = 0x0C,
                Store = 0x0D,

                GuildSearchReform = 0x0E,
                __MAX__ = 0x0F,
            }

            private Dictionary<uint, uint> typeTree = new Dictionary<uint, uint>();

            public bool IsEnableVersion(EType type)
            {
                // Presence is all that counts; Store, for example, is enabled only when 13 (0x0D)
                // was read.
                return typeTree.ContainsKey((uint)type);
            }

            public void Deserialize(Reader reader)
            {
                // Clearing first makes each call replace the previous set rather than merge with
                // it.
                typeTree.Clear();

                while (true)
                {
                    uint data;
                    if (reader.Read(out data) == false)
                    {
                        break;
                    }

                    // Reading stops at the first failed Read; a code repeated within one stream
                    // makes Dictionary.Add throw.
                    typeTree.Add(data, data);
                }
            }
        }


        public class Static
        {
            private static Static s_instance = new Static();
            public static Static Instance { get { return s_instance; } }

            public Container Container { get; private set; }


            private Static()
            {
                Container = new Container();
            }
        }
    }
}
