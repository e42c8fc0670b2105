/*
 * Represents the locally controlled character as an IAgent and owns every per-character feature
 * component, each created once with the object. The constructor fills the shared property bag.
 * Clear resets all components plus several account-level stores, so the same instance can be
 * reused for another character. Serialize writes an XML snapshot of the components. The three
 * agent deserialization entry points are not meant to be reached for this type and report a
 * failure instead.
 */
using Logic.NFeature;

namespace Logic.NFeature
{
    public class User : IAgent
    {
        /// <summary>
        /// Compared with incoming handles by Target and Party to recognize the local user.
        /// </summary>
        public uint Handle { get; set; }

        private NAgent.Property property = new NAgent.Property();
        public NAgent.Property Property { get { return property; } }

        private NProperty.Auction auction = new NProperty.Auction();
        public NProperty.Auction Auction { get { return auction; } }

        private NProperty.Bag bag = new NProperty.Bag();
        public NProperty.Bag Bag { get { return bag; } }

        private NProperty.FeverBuff feverBuff = new NProperty.FeverBuff();
        public NProperty.FeverBuff FeverBuff { get { return feverBuff; } }

        private NProperty.Friend friend = new NProperty.Friend();
        public NProperty.Friend Friend { get { return friend; } }

        private NProperty.Skill skill = new NProperty.Skill();
        public NProperty.Skill Skill { get { return skill; } }

        private NProperty.SkillDeck skillDeck = new NProperty.SkillDeck();
        public NProperty.SkillDeck SkillDeck { get { return skillDeck; } }

        private NProperty.Storage storage = new NProperty.Storage();
        public NProperty.Storage Storage { get { return storage; } }

        private NProperty.QuickSlot quickslot = new NProperty.QuickSlot();
        public NProperty.QuickSlot QuickSlot { get { return quickslot; } }

        private NProperty.PartyInvitation partyInvitation = new NProperty.PartyInvitation();
        public NProperty.PartyInvitation PartyInvitation { get { return partyInvitation; } }

        private NProperty.PetDeck petDeck = new NProperty.PetDeck();
        public NProperty.PetDeck PetDeck { get { return petDeck; } }

        private NProperty.Mail mail = new NProperty.Mail();
        public NProperty.Mail Mail { get { return mail; } }

        private NProperty.Tutorial tutorial = new NProperty.Tutorial();
        public NProperty.Tutorial Tutorial { get { return tutorial; } }

        private NProperty.Expedition expedition = new NProperty.Expedition();
        public NProperty.Expedition Expedition { get { return expedition; } }

        private NProperty.Ticket ticket = new NProperty.Ticket();
        public NProperty.Ticket Ticket { get { return ticket; } }

        private NProperty.HotTime hotTime = new NProperty.HotTime();
        public NProperty.HotTime HotTime { get { return hotTime; } }

        private NProperty.Setup setup = new NProperty.Setup();
        public NProperty.Setup Setup { get { return setup; } }

        private NProperty.ThemaDungeon themaDungeon = new NProperty.ThemaDungeon();
        public NProperty.ThemaDungeon ThemaDungeon { get { return themaDungeon; } }

        private NProperty.JewelDeck jewelDeck = new NProperty.JewelDeck();
        public NProperty.JewelDeck JewelDeck { get { return jewelDeck; } }

        private NProperty.CharacterCoin characterCoin = new NProperty.CharacterCoin();
        public NProperty.CharacterCoin CharacterCoin { get { return characterCoin; } }

        private NProperty.Combo combo = new NProperty.Combo();
        public NProperty.Combo Combo { get { return combo; } }

        private NProperty.EventDiceReward eventDiceReward = new NProperty.EventDiceReward();
        public NProperty.EventDiceReward EventDiceReward { get { return eventDiceReward; } }

        private NProperty.EventRockPaperScissors eventRockPaperScissors = new NProperty.EventRockPaperScissors();
        public NProperty.EventRockPaperScissors EventRockPaperScissors { get { return eventRockPaperScissors; } }

        private NProperty.PlayTimeEventReward playTimeEventReward = new NProperty.PlayTimeEventReward();
        public NProperty.PlayTimeEventReward PlayTimeEventReward { get { return playTimeEventReward; } }

        private NProperty.Develop develop = new NProperty.Develop();
        public NProperty.Develop Develop { get { return develop; } }

        /// <summary>
        /// Set to false by both the constructor and Clear; nothing here sets it to true.
        /// </summary>
        public bool Sync { get; set; }

        /// <summary>
        /// Property starts with empty slots, so each sub-component is created here. Battler is the
        /// only one built with a reference back to this user.
        /// </summary>
        public User()
        {
            Property.Player = new NProperty.Player();
            Property.Action = new NProperty.Action();
            Property.Actor = new NProperty.Actor();
            Property.BuffManager = new NProperty.BuffManager();
            Property.Control = new NProperty.Control();
            Property.Coupon = new NProperty.Coupon();
            Property.Duty = new NProperty.Duty();
            Property.Suit = new NProperty.Suit();
            Property.Quest = new NProperty.Quest();
            Property.World = new NProperty.World();
            Property.Guilder = new NProperty.Guilder();
            Property.Battler = new NProperty.NBattler.User(this);
            Property.Elite = new NProperty.Elite();
            Property.TimeRecord = new NProperty.TimeRecord();
            Property.MiniDungeon = new NProperty.MiniDungeon();
            Sync = false;
        }

        public void Clear()
        {
            // The partner tree is emptied before the party is dropped, so anything still holding
            // the old Party sees no members.
            if (null != Property.Player.Party) { Property.Player.Party.UserTree.Clear(); Property.Player.Party = null; }
            NExpirePeriod.Static.ExpirePeriod.Clear();
            Property.Action.WaitQueue.Clear();
            Property.BuffManager.Clear();
            Property.Duty.Clear();
            Property.Suit.Clear();
            // Raised after the buff, duty and suit components are emptied, so whatever it triggers
            // reads the cleared state.
            Property.Battler.OnChanged();
            Property.Control.Clear();
            Property.Coupon.Clear();
            Property.Guilder.Clear();
            Property.MiniDungeon.Clear();
            Property.World.Clear();
            Property.Quest.Clear();
            Property.Elite.Close();
            Property.TimeRecord.Close();
            // Party preferences go back to their defaults: auto-join, auto-invite and the join
            // block off, party experience on.
            Property.Player.AutoJoin = false;
            Property.Player.AutoInvite = false;
            Property.Player.AutoJoinBlock = false;
            Property.Player.PartyExp = true;

            Auction.Clear();
            Bag.Clear();
            Expedition.Close();
            FeverBuff.Clear();
            Friend.Close();
            Skill.Close();
            SkillDeck.Clear();
            quickslot.Clear();
            PetDeck.Clear();
            Mail.Clear();
            Tutorial.Clear();
            Ticket.Close();
            HotTime.Clear();
            Setup.Clear();
            ThemaDungeon.Close();
            JewelDeck.Clear();
            CharacterCoin.Clear();
            Combo.Clear();
            EventDiceReward.Clear();
            EventRockPaperScissors.Clear();
            PlayTimeEventReward.Clear();
            Develop.Clear();
            // Account-level stores are cleared too, so switching characters on one account starts
            // them empty.
            Static.Entity.Account.TimeRecord.Clear();
            Static.Entity.Account.CountLimit.Clear();
            Static.Entity.Account.Association.Clear();
            Static.Entity.Account.EventDuty.Clear();
            Static.Entity.Account.LevelRewardHistory.Clear();
            Static.Entity.Account.EventCountLimit.Clear();
            Static.Entity.Account.AccountLimiter.Clear();
            Sync = false;
        }

        public object Pair { get; set; }

        public byte Type { get { return 0; } }

        /// <summary>
        /// The local user is not filled from these agent records; reaching any of the three methods
        /// reports "Wrong Visit".
        /// </summary>
        public void DeserializeAction(Swift.Infra.IO.AReader reader)
        {
            Swift.Infra.Trace.Fail("Wrong Visit");
        }

        public void DeserializeShape(Swift.Infra.IO.AReader reader)
        {
            Swift.Infra.Trace.Fail("Wrong Visit");
        }

        public void DeserializeStatus(Swift.Infra.IO.AReader reader)
        {
            Swift.Infra.Trace.Fail("Wrong Visit");
        }
        
        /// <summary>
        /// Writes the user's components under an IAgent element. The guild section is written only
        /// when Guilder.Guild is not null.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", Handle);
                Property.Player.SerializeUser(xmlWriter);
                Property.Action.LastStock.Serialize(xmlWriter);
                Property.Actor.Serialize(xmlWriter);
                Property.Battler.Serialize(xmlWriter);
                Property.BuffManager.Serialize(xmlWriter);
                Property.Suit.Serialize(xmlWriter);
                Property.Quest.Serialize(xmlWriter);
                Auction.Serialize(xmlWriter);
                Bag.Serialize(xmlWriter);
                FeverBuff.Serialize(xmlWriter);
                SkillDeck.Serialize(xmlWriter);
                QuickSlot.Serialize(xmlWriter);
                Guild guild = Property.Guilder.Guild;
                if (null != guild) guild.Serialize(xmlWriter);
                PetDeck.Serialize(xmlWriter);
                JewelDeck.Serialize(xmlWriter);
                CharacterCoin.Serialize(xmlWriter);
            }
        }
    }
}
