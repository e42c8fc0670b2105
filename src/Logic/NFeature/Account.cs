/*
 * Holds the client-side state of one logged-in account: cash, stamina values and their tick, three
 * special-point slots, the character list and a set of per-account sub-objects created as fields.
 * Network readers fill it in stages. Deserialize loads the attendance, special-point and blessing
 * data, DeserializeCharacterList replaces the whole character map, and DeserializeCharacterCreate
 * appends one newly created character. Both character readers require GuestMode to be false and
 * key characters by their charNo. Serialize writes a small XML view of the guest flag and each
 * character's creation time and number.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;
using Logic.NPerform.NLogic.NProcess;
using Flyweight = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using b8 = System.Boolean;
using u1 = System.Byte;
using i4 = System.Int32;
using u4 = System.UInt32;
using i8 = System.Int64;
using t8 = System.DateTime;

namespace Logic.NFeature
{
    public class Account
    {
        /// <summary>
        /// The three zeros fix the size of listSpecialPoint, and Deserialize and the special-point
        /// accessors all depend on that count. Adding or removing an entry here changes how many
        /// integers Deserialize consumes from the packet.
        /// </summary>
        public Account()
        {
            GuestMode = false;
            this.listSpecialPoint.Add(0);
            this.listSpecialPoint.Add(0);
            this.listSpecialPoint.Add(0);
        }

        public Dictionary<long, CharacterData> CharacterTree
        {
            get { return this.characterTree; }
        }

        public bool GuestMode { get; set; }

        public long Cash
        {
            get { return this.cash; }
            set { this.cash = value; }
        }

        public bool Battle
        {
            get { return this.battle; }
        }

        public int Stamina
        {
            get { return this.stamina; }
        }

        public int ExpandStamina
        {
            get { return this.expandStamina; }
        }

        public ulong StaminaTick
        {
            get { return this.staminaTick; }
        }

        public int PurchaseCount
        {
            get { return this.purchaseCount; }
        }

        public ulong LastUpdateTick
        {
            get { return this.lastUpdateTick; }
        }

        public Flyweight StaminaPurchaseFlyweight
        {
            get { return this.staminaPurchaseFlyweight; }
        }

        public Mail Mail
        {
            get { return this.mail; }
        }

        public Attendent Attendent
        {
            get { return this.attendent; }
            set { this.attendent = value; }
        }

        public Blessing Blessing
        {
            get { return this.blessing; }
            set { this.blessing = value; }
        }

        public TimeRecordAccount TimeRecord
        {
            get { return this.timeRecord; }
            set { this.timeRecord = value; }
        }

        public AccountLimiter AccountLimiter
        {
            get { return this.accountLimiter; }
            set { this.accountLimiter = value; }
        }

        public CountLimit CountLimit
        {
            get { return this.countLimit; }
        }

        public EventDuty EventDuty
        {
            get { return this.eventDuty; }
            set { this.eventDuty = value; }
        }

        public Association Association
        {
            get { return this.association; }
            set { this.association = value; }
        }

        public LevelRewardHistory LevelRewardHistory
        {
            get { return this.levelRewardHistory; }
            set { this.levelRewardHistory = value; }
        }
        public EventCountLimit EventCountLimit
        {
            get { return this.eventCountLimit; }
            set { this.eventCountLimit = value; }
        }
        
        public byte CharacterSlotCount
        {
            get { return this.characterSlotCount; }
            set { this.characterSlotCount = value; }
        }
        
        public DateTime LastLoginTime { get; set; }

        public DateTime LastLogoutTime { get; set; }

        /// <summary>
        /// SetStamina and SetExpandStamina both write the battle flag and staminaTick, so whichever
        /// is called last decides both values.
        /// </summary>
        public void SetStamina(bool battle, int stamina, ulong tick)
        {
            this.battle = battle;
            this.stamina = stamina;
            this.staminaTick = tick;
        }
        
        public int GetStamina()
        {
            return this.stamina;
        }

        public void SetExpandStamina(bool battle, int expandStamina, ulong tick)
        {
            this.battle = battle;
            this.expandStamina = expandStamina;
            this.staminaTick = tick;
        }

        public int GetExpandStamina()
        {
            return this.expandStamina;
        }

        public void SetLastUpdateTick(ulong tick)
        {
            this.lastUpdateTick = tick;
        }

        public ulong GetLastUpdateTick()
        {
            return this.lastUpdateTick;
        }

        public void SetPurchaseCount(int count)
        {
            this.purchaseCount = count;
        }

        public int GetPurchaseCount()
        {
            return this.purchaseCount;
        }

        public void SetStaminaPurchaseFlyweight(Flyweight flyweight)
        {
            this.staminaPurchaseFlyweight = flyweight;
        }

        /// <summary>
        /// Valid indices are 0 to 2, matching the three slots added by the constructor; the
        /// assertion checks only the upper bound.
        /// </summary>
        public int GetSpecialPoint(int index)
        {
            Trace.Assert(index < this.listSpecialPoint.Count);
            return this.listSpecialPoint[index];
        }

        public void SetSpecialPoint(int index, int value)
        {
            Trace.Assert(index < this.listSpecialPoint.Count);
            this.listSpecialPoint[index] = value;
        }

        private long cash;

        private bool battle;

        private int stamina;

        private int expandStamina;

        private int purchaseCount;

        private ulong lastUpdateTick;

        private ulong staminaTick;

        private Dictionary<long, CharacterData> characterTree = new Dictionary<long, CharacterData>();

        private Mail mail = new Mail();

        private Attendent attendent = new Attendent();

        private Blessing blessing = new Blessing();

        private TimeRecordAccount timeRecord = new TimeRecordAccount();

        private AccountLimiter accountLimiter = new AccountLimiter();

        private CountLimit countLimit = new CountLimit();

        private EventDuty eventDuty = new EventDuty();

        private Association association = new Association();

        private LevelRewardHistory levelRewardHistory = new LevelRewardHistory();

        private EventCountLimit eventCountLimit = new EventCountLimit();

        private Flyweight staminaPurchaseFlyweight;

        private byte characterSlotCount;

        /// <summary>
        /// Holds exactly three entries after construction, and no code in this class adds or
        /// removes slots afterwards.
        /// </summary>
        private List<int> listSpecialPoint = new List<int>();

        /// <summary>
        /// Reads the attendance data, then one Int32 per special-point slot, then the blessing
        /// data. This order must match the sender's layout, because each read consumes the next
        /// value of the stream.
        /// </summary>
        public void Deserialize(Reader reader)
        {
            b8 x = true;

            this.attendent.Deserialize(reader);

            for (int i = 0; i < this.listSpecialPoint.Count; ++i)
            {
                bool flag;
                i4 value;
                flag = reader.Read(out value);
                Trace.Assert(x == flag);
                this.listSpecialPoint[i] = value;
            }

            this.blessing.Deserialize(reader);
        }

        /// <summary>
        /// Rebuilds CharacterTree from a character-list packet. It reads the slot-count byte and
        /// the character count, then clears the map. For each character it reads a key and lets
        /// LobbyUser consume its own fields from the same reader. It then reads the creation time,
        /// charNo, join flag and leave time, in that order.
        /// </summary>
        public void DeserializeCharacterList(Reader reader)
        {
            b8 x = true;
            Logic.NSystem.Static.Trace.Assert(this.GuestMode == false, string.Empty);
            Logic.NSystem.Static.Trace.Assert(reader.Code == 0x10030104, string.Empty);

            bool flag;
            u1 characterSlotCount;
            flag = reader.Read(out characterSlotCount);
            Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);
            this.characterSlotCount = characterSlotCount;
            
            i4 count;
            flag = reader.Read(out count);
            Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);
            
            // The map is replaced rather than merged, so characters absent from this packet
            // disappear.
            this.CharacterTree.Clear();

            for (int i = 0; i < count; ++i)
            {
                u4 key;
                flag = reader.Read(out key);
                // If a key cannot be read the method returns early, and CharacterTree holds only
                // the characters read so far. For example, with a count of 3 and a failure on the
                // second key, one entry remains.
                if (false == flag)
                {
                    return;
                }

                LobbyUser character = new LobbyUser(key, reader);
                // This call runs for every listed character; DeserializeCharacterCreate does not
                // make it.
                Logic.NPerform.NLogic.NProcess.Suit.SyncTree(character.Property.Suit);

                t8 createTime;
                flag = reader.Read(out createTime);
                Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);

                i8 charNo;
                flag = reader.Read(out charNo);
                Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);

                b8 joinFlag;
                flag = reader.Read(out joinFlag);
                Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);
                
                t8 leaveTime;
                flag = reader.Read(out leaveTime);
                Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);
                
                CharacterData data = new CharacterData();
                data.character = character;
                data.createTime = createTime;
                data.charNo = charNo;
                data.joinFlag = joinFlag;
                data.leaveTime = leaveTime;

                // The map is keyed by charNo, and Dictionary.Add throws ArgumentException if the
                // same charNo appears twice in one packet.
                this.CharacterTree.Add(charNo, data);
            }
        }

        /// <summary>
        /// Adds a single character from a creation packet and returns it. It returns null when the
        /// packet code differs or the key cannot be read. Unlike the list reader it reads only
        /// createTime and charNo, so joinFlag stays false and leaveTime keeps DateTime's default. A
        /// charNo already in the map makes Add throw.
        /// </summary>
        public LobbyUser DeserializeCharacterCreate(Reader reader)
        {
            b8 x = true;
            Logic.NSystem.Static.Trace.Assert(this.GuestMode == false, string.Empty);
            if (reader.Code != 0x100301A1)
            {
                return null;
            }

            bool flag;
            u4 key;
            flag = reader.Read(out key);
            if (false == flag)
            {
                return null;
            }
            LobbyUser character = new LobbyUser(key, reader);

            t8 createTime;
            flag = reader.Read(out createTime);
            Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);

            i8 charNo;
            flag = reader.Read(out charNo);
            Logic.NSystem.Static.Trace.Assert(x == flag, string.Empty);

            CharacterData data = new CharacterData();
            data.character = character;
            data.createTime = createTime;
            data.charNo = charNo;
            this.CharacterTree.Add(charNo, data);
            return character;
        }

        /// <summary>
        /// Writes an element carrying GuestMode, then one nested element per character with its
        /// CreateTime and CharNo. Each nested formatter is disposed before the next is created, and
        /// characters appear in dictionary enumeration order.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter xml = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                xml.Write("GuestMode", this.GuestMode);

                foreach (var item in this.characterTree)
                {
                    using (XmlFormatter e2 = new XmlFormatter(xmlWriter, this, null))
                    {
                        e2.Write("CreateTime", item.Value.createTime);
                        e2.Write("CharNo", item.Value.charNo);
                    }
                }
            }
        }

        /// <summary>
        /// One entry of CharacterTree. blockNickName is not assigned by any reader in this class,
        /// so it starts out false.
        /// </summary>
        public class CharacterData
        {
            public long charNo;
            public DateTime createTime;
            public LobbyUser character;
            public bool blockNickName;
            public bool joinFlag;
            public DateTime leaveTime;
        }
    }
}
