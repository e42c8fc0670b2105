// Stands in for the game's login and game servers: the small world they keep in memory (accounts by
// login ID, their characters, the server groups and their channels, the tickets of a move to the
// game server).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public string ID;
        public string AccountNo;
        public long Cash = 300;               // a new account's cristals (Parts/CristalShop.cs sells for them)
        public byte SlotCount;
        public DateTime LastLoginTime;
        public DateTime LastLogoutTime;
        public List<Character> CharacterList = new List<Character>();
    }

    public class Character
    {
        public long No;
        public uint Handle;
        public string Name;
        public ushort Job;
        public ushort Gender;
        public ushort Level;
        public long Experience;
        public ushort World;
        public ushort Terrain;
        public int TerrainOffset;
        public bool DirectionX;
        public ushort Body;
        public ushort Ear;
        public ushort Face;
        public ushort Hair;
        public ushort HairColor;
        public ushort LensColor;
        /// <summary>
        /// The equipment it wears (cloth, top, bottom, shoes as it was created).
        /// </summary>
        public List<Item> Suit = new List<Item>();
        public long Money;
        public long Health;
        public int Mana;
        public int Stamina;
        /// <summary>
        /// Where it stands in its terrain, and since which tick of the client's clock.
        /// </summary>
        public int PositionX;
        public ulong PositionTick;
        public bool Moving;
        /// <summary>
        /// Shown to the others in its world, once its client has opened that world (CN_Sync).
        /// </summary>
        public bool InField;
        public List<Item> Bag = new List<Item>();
        /// <summary>
        /// Its bag's row of the client's bag table and its slots (Parts/Item.cs sets and expands
        /// them).
        /// </summary>
        public ushort BagIndex;
        public int BagSize;
        public DateTime CreateTime;
        public DateTime LastLoginTime;
        /// <summary>
        /// Waiting to be deleted at LeaveTime.
        /// </summary>
        public bool Leaving;
        public DateTime LeaveTime;
        /// <summary>
        /// Its community settings by flag (Setup.EFlag): true blocked (Parts/Setup.cs keeps them).
        /// </summary>
        public SortedDictionary<int, bool> Setup = new SortedDictionary<int, bool>();
        /// <summary>
        /// The auto play seconds its auto hunt potions charged (Parts/Item.cs).
        /// </summary>
        public int ExpandStamina;
        /// <summary>
        /// Its auto potions' AutoPotion rows (Parts/User.cs), 0 for the world's.
        /// </summary>
        public ushort HpAutoPotion;
        public ushort MpAutoPotion;
        /// <summary>
        /// Its running buffs (Parts/Guild.cs enterBuff): handle, Buff row's index, and the list of
        /// the part that ends it (while that list holds the handle, it runs).
        /// </summary>
        public List<Tuple<uint, ushort, List<Tuple<Character, uint, DateTime>>>> Buffs = new List<Tuple<uint, ushort, List<Tuple<Character, uint, DateTime>>>>();
    }

    public class Item
    {
        public enum EKind
        {
            Normal,
            Equip,
            Pet,
        }

        public ulong No;
        public ushort Index;
        public EKind Kind;
        public int Count = 1;
        /// <summary>
        /// The suit slot of its parts that it is worn in (the second ring's is 1).
        /// </summary>
        public byte Offset;
        /// <summary>
        /// An equipment's stars and whether it is sealed (Parts/Upgrade.cs upgrades it).
        /// </summary>
        public int Upgrade;
        public bool Sealed;
        /// <summary>
        /// A pet's level row and experience (Parts/Pet.cs feeds it).
        /// </summary>
        public ushort PetLevel = 1;
        public int PetExp;
        /// <summary>
        /// A pet's equipment row and its PetEquipLevel row, 0 for none (Parts/Pet.cs installs it).
        /// </summary>
        public ushort PetEquip;
        public ushort PetEquipLevel;
        /// <summary>
        /// An equipment's potential: appraised or not, its grade's index and its options by
        /// option index (Parts/Potential.cs rolls them).
        /// </summary>
        public bool Valued;
        public int PotentialGrade;
        public SortedDictionary<short, int> PotentialOptions = new SortedDictionary<short, int>();
        /// <summary>
        /// An equipment's own options by option index (its row's, Parts/Item.cs NewItem).
        /// </summary>
        public SortedDictionary<short, int> Options = new SortedDictionary<short, int>();
        /// <summary>
        /// Bound to its owner (1) or not (0), and the unbinds left to it (Parts/Bind.cs).
        /// </summary>
        public int Bind;
        public int KarmaScissors;
        /// <summary>
        /// An equipment's masterpiece label (0 none), its options and its end (Parts/MasterPiece.cs).
        /// </summary>
        public short Label;
        public SortedDictionary<short, int> LabelOptions = new SortedDictionary<short, int>();
        public DateTime LabelEnd;

        /// <summary>
        /// An item's period as Logic.NFeature.NItem.Period reads it: endless, but for what the
        /// pet part sets (a rental pet's).
        /// </summary>
        public static Action<Swift.Infra.Network.Packet.Writer, Item> WritePeriod = (writer, item) => writer.Write(true);

        /// <summary>
        /// The item as Logic.NFeature.Item(reader) reads it: base, its period, then the
        /// stack count of a normal item or the state of an equipment (sealed or not, its
        /// stars, its options, its potential, its label).
        /// </summary>
        public void Write(Swift.Infra.Network.Packet.Writer writer, long ownerNo)
        {
            writer.Write(No);
            writer.Write(Index);
            writer.Write(Bind);
            writer.Write(ownerNo);
            writer.Write(KarmaScissors);
            WritePeriod(writer, this);
            if (EKind.Pet == Kind)
            {
                writer.Write(PetLevel);       // level, experience, pet equipment and its level
                writer.Write(PetExp);
                writer.Write(PetEquip);
                writer.Write(PetEquipLevel);
                return;
            }
            if (EKind.Normal == Kind)
            {
                writer.Write(Count);
                return;
            }
            writer.Write(Sealed);
            writer.Write(Upgrade);            // stars
            writer.Write(Options.Count);      // options
            foreach (KeyValuePair<short, int> option in Options)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(Valued);             // potential
            writer.Write(PotentialGrade);
            writer.Write(PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            WriteLabel(writer, false);
        }

        /// <summary>
        /// The label, its options (counted as a ushort in the item, an int in the masterpiece's
        /// answer) and its period: endless without an end, else the time left and the end (none once past).
        /// </summary>
        public void WriteLabel(Swift.Infra.Network.Packet.Writer writer, bool intCount)
        {
            writer.Write(Label);
            if (intCount)
                writer.Write(LabelOptions.Count);
            else
                writer.Write((ushort)LabelOptions.Count);
            foreach (KeyValuePair<short, int> option in LabelOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(DateTime.MinValue == LabelEnd);
            if (DateTime.MinValue != LabelEnd)
            {
                TimeSpan left = LabelEnd - DateTime.Now;
                writer.Write(Math.Max(-1, left.Days * 1000000 + left.Hours * 10000 + left.Minutes * 100 + left.Seconds));
                if (TimeSpan.Zero <= left)
                    writer.Write(LabelEnd);
            }
        }
    }

    public class World
    {
        /// <summary>
        /// Failure codes of the client's handlers: the lobby shows the name-taken popup for this
        /// error of QA_CreateCharacter. A refusal that the client knows no code for sends Unknown.
        /// </summary>
        public const uint ErrorExistNickName = 0x1003000Au;
        public const uint ErrorUnknown = 0u;

        public class Group
        {
            public ushort Index;
            public bool Show = true;
            public bool Inspect = false;
            public bool NewMark = false;
            public List<Channel> ChannelList = new List<Channel>();
        }

        public class Channel
        {
            public Group Group;
            public ushort InfraIndex;
            public ushort ChannelIndex;
            public int MaxConnection;
            /// <summary>
            /// Clients that joined through this channel and are still connected.
            /// </summary>
            public int Connection;
            public bool Alive = true;
        }

        /// <summary>
        /// A move to the game server that the login server granted and the game server has not
        /// taken yet.
        /// </summary>
        public class Ticket
        {
            public uint HandleKey;
            public uint HandleFrame;
            public int Otp;
            public Account Account;
            public Channel Channel;
            /// <summary>
            /// The character that a channel move takes along (Parts/ChannelMove.cs); none from the login.
            /// </summary>
            public Character Character;
        }

        private Random random = new Random();
        private uint lastHandle = 0;
        private long lastNo = 0;
        private ulong lastItemNo = 0;

        /// <summary>
        /// The groups are the server worlds of the client's version list; each has channelCount
        /// channels of maxConnection, on the game server at gameIP:gamePort.
        /// </summary>
        public World(IEnumerable<int> groupIndexes, int channelCount, int maxConnection, string gameIP, int gamePort)
        {
            GameIP = gameIP;
            GamePort = gamePort;
            ushort infraIndex = LoginInfraIndex;
            foreach (int index in groupIndexes)
            {
                Group group = new Group();
                group.Index = (ushort)index;
                for (int i = 1; i <= channelCount; i++)
                {
                    Channel channel = new Channel();
                    channel.Group = group;
                    channel.InfraIndex = ++infraIndex;
                    channel.ChannelIndex = (ushort)i;
                    channel.MaxConnection = maxConnection;
                    group.ChannelList.Add(channel);
                }
                GroupTree.Add(group.Index, group);
            }
        }

        /// <summary>
        /// The login server's own infra index; the channels follow it.
        /// </summary>
        public const ushort LoginInfraIndex = 1;

        /// <summary>
        /// Where a new character starts, and the values it starts with.
        /// </summary>
        public ushort StartWorld = 1;
        public ushort StartTerrain = 1;
        public long StartHealth = 100;
        public int StartMana = 100;
        public int StartStamina = 100;
        /// <summary>
        /// What every character has alike: its auto potions, the bag it starts with, its movement.
        /// They are rows and values of the client's tables (src/Resources/info.tableText): world
        /// Field01 and its terrain 1, auto potion 1, bag 1 of 24 slots, and the movement of the job
        /// Warrior's actor.
        /// </summary>
        public ushort AutoPotion = 1;
        public ushort BagIndex = 1;
        public int BagSize = 24;
        public int Speed = 160;
        public int JumpHeight = 100;
        public int RiseSpeed = 400;
        public int FallSpeed = 600;

        /// <summary>
        /// The content versions that the game server serves (Program's --contents), sent at each join.
        /// </summary>
        public List<uint> Contents = new List<uint>();

        public string GameIP { get; private set; }
        public int GamePort { get; set; }
        public SortedDictionary<ushort, Group> GroupTree = new SortedDictionary<ushort, Group>();
        public Dictionary<string, Account> AccountTree = new Dictionary<string, Account>();
        public Dictionary<uint, Ticket> TicketTree = new Dictionary<uint, Ticket>();

        public Channel SearchChannel(ushort infraIndex)
        {
            foreach (Group group in GroupTree.Values)
            {
                Channel channel = group.ChannelList.Find(c => c.InfraIndex == infraIndex);
                if (null != channel)
                {
                    return channel;
                }
            }
            return null;
        }

        public Character SearchCharacter(string name)
        {
            foreach (Account account in AccountTree.Values)
            {
                Character character = account.CharacterList.Find(c => c.Name == name);
                if (null != character)
                {
                    return character;
                }
            }
            return null;
        }

        public Ticket Issue(Account account, Channel channel)
        {
            Ticket ticket = new Ticket();
            ticket.HandleKey = NewHandle();
            ticket.HandleFrame = (uint)random.Next();
            ticket.Otp = random.Next();
            ticket.Account = account;
            ticket.Channel = channel;
            TicketTree[ticket.HandleKey] = ticket;
            return ticket;
        }

        public int NewKey()
        {
            return random.Next();
        }

        public uint NewHandle()
        {
            return ++lastHandle;
        }

        /// <summary>
        /// A new character number.
        /// </summary>
        public long NewNo()
        {
            return ++lastNo;
        }

        public ulong NewItemNo()
        {
            return ++lastItemNo;
        }
    }
}
