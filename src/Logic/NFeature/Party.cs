/*
 * Models party data read from the server. Party holds partners keyed by handle plus an optional
 * leader; PartyGroup keeps the browsable group list and the party currently selected from it;
 * PartyListGroupView is a lighter group entry. Each record reads its fields from a binary reader
 * in a fixed order and resolves its world index to a world table flyweight after the reads.
 * ReadGroupList and ReadPartyList clear their load flags before reading and set them afterwards,
 * so the flags report whether the latest load finished.
 */
using Logic.NFeature;
using BinaryFlyweight = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
using Swift.Infra.IO;
using System;
using System.Collections.Generic;

namespace Logic.NFeature
{
    public class Party
    {
        /// <summary>
        /// One party member. The reading constructor consumes exactly one member record, so Party
        /// can read members back to back from the same reader.
        /// </summary>
        public class Partner
        {
            public bool Online;
            public ulong CharNo;
            public uint Handle;
            public string CharName;
            public int JopIndex;
            public ushort Level;
            public BinaryFlyweight World;
            public int Health;
            public int MaxHealth;
            public int Mana;
            public int MaxMana;
            public DateTime checkTime;
            public bool PartnerRest;

            public Partner()
            {
            }

            /// <summary>
            /// Fields are read in wire order, which differs from declaration order: PartnerRest
            /// comes before checkTime. The world arrives as a ushort index that is looked up only
            /// after all reads.
            /// </summary>
            public Partner(Swift.Infra.IO.AReader reader)
            {
                bool rc = false;
                rc = reader.Read(out Online);
                rc = reader.Read(out CharNo);
                rc = reader.Read(out Handle);

                rc = reader.Read(out CharName);

                rc = reader.Read(out JopIndex);
                rc = reader.Read(out Level);
                ushort worldIndex;

                rc = reader.Read(out worldIndex);

                rc = reader.Read(out Health);
                rc = reader.Read(out MaxHealth);
                rc = reader.Read(out Mana);
                rc = reader.Read(out MaxMana);
                rc = reader.Read(out PartnerRest);
                rc = reader.Read(out checkTime);

                World = NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
            }
        }

        /// <summary>
        /// Partners keyed by handle; Dictionary.Add throws if the same handle arrives twice in one
        /// read.
        /// </summary>
        public Dictionary<uint, Partner> UserTree = new Dictionary<uint, Partner>();
        /// <summary>
        /// Stays null when the local user leads, because the readers look up the leader only for
        /// other handles.
        /// </summary>
        public Partner Leader;
        public DateTime RestCheckTime;
        public bool myRest = false;
        public DateTime checkTime;

        public Party()
        {
        }

        /// <summary>
        /// Reads leader handle, member count and members, keeping the local user in UserTree. The
        /// leader lookup throws KeyNotFoundException if the leader handle is not among the members
        /// read.
        /// </summary>
        public Party(Swift.Infra.IO.AReader reader)
        {
            bool rc = true;
            uint leaderHandle;
            rc = reader.Read(out leaderHandle);

            ushort partyCount;
            rc = reader.Read(out partyCount);
            Swift.Infra.Trace.Assert(true == rc);

            for (ushort i = 0; i < partyCount; i++)
            {
                Partner partner = new Partner(reader);
                UserTree.Add(partner.Handle, partner);
            }
            if (Logic.Static.Entity.User.Handle != leaderHandle)
                Leader = UserTree[leaderHandle];
        }

        /// <summary>
        /// Despite its name this reads, using the same layout as the reading constructor. The local
        /// user is skipped, so UserTree holds only the other members, and entries are added to the
        /// existing tree.
        /// </summary>
        public void Serialize(Swift.Infra.IO.AReader reader)
        {
            bool rc = true;

            uint leaderHandle;
            rc = reader.Read(out leaderHandle);

            ushort partyCount;
            rc = reader.Read(out partyCount);
            Swift.Infra.Trace.Assert(true == rc);

            for (ushort i = 0; i < partyCount; i++)
            {
                Partner partner = new Partner(reader);
                if (Logic.Static.Entity.User.Handle != partner.Handle)
                    UserTree.Add(partner.Handle, partner);
            }
            if (Logic.Static.Entity.User.Handle != leaderHandle)
                Leader = UserTree[leaderHandle];
        }

        /// <summary>
        /// Replaces the member list from a record that carries only a count and members, with no
        /// leader handle, so Leader keeps its old value. Afterwards auto-join is switched off and
        /// the rest check runs against the new members.
        /// </summary>
        public void Update(Swift.Infra.IO.AReader reader)
        {
            bool rc = true;
            UserTree.Clear();

            ushort partyCount;
            rc = reader.Read(out partyCount);
            Swift.Infra.Trace.Assert(true == rc);
            for (ushort i = 0; i < partyCount; i++)
            {
                Partner partner = new Partner(reader);
                if (Logic.Static.Entity.User.Handle == partner.Handle) continue;

                UserTree.Add(partner.Handle, partner);
            }

            Logic.Static.Entity.User.Property.Player.AutoJoin = false;
            NGameProcess.NField.NFunction.Party.PartyRestCheck();
        }
    }

    public class PartyGroup
    {
        public class GroupData
        {
            public bool verifty;

            public ushort worldIndex;
            public ulong charNo;
            public string charName;
            public int level;
            public int partyUserCount;
            public int partyUserMax;
            public bool StarForceCheck;

            public BinaryFlyweight worldFlyweight;

            public GroupData()
            {

            }

            /// <summary>
            /// Reads one group entry. The star-force flag is the last field; when it is set, the
            /// leader name gets a star prefix, so Hero is shown as [★]Hero.
            /// </summary>
            public GroupData(AReader reader)
            {
                bool rc;

                ushort WorldIndex;
                rc = reader.Read(out WorldIndex);

                ulong CharNo;
                rc = reader.Read(out CharNo);

                string CharName;
                rc = reader.Read(out CharName);
                
                int Level;
                rc = reader.Read(out Level);

                int PartyUserCount;
                rc = reader.Read(out PartyUserCount);

                int PartyUserMax;
                rc = reader.Read(out PartyUserMax);
                bool StarForceCheck;
                rc = reader.Read(out StarForceCheck);

                Logic.NSystem.Static.Trace.Assert(rc, string.Empty);

                worldIndex = WorldIndex;
                charNo = CharNo;
                if (StarForceCheck)
                {                    
                    charName = "[★]" + CharName;
                }
                else
                {
                    charName = CharName;
                }
                level = Level;
                partyUserCount = PartyUserCount;
                partyUserMax = PartyUserMax;
                this.StarForceCheck = StarForceCheck;

                worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(WorldIndex); 
                // verifty becomes true only when the world index resolves; otherwise it stays
                // false after the failure is reported.
                if (null == worldFlyweight)
                {
                    Logic.NSystem.Static.Trace.Fail("Wrong World : " + WorldIndex);
                }
                else
                {
                    verifty = true; 
                }
            }
        }

        public List<GroupData> GroupTree
        {
            get { return groupTree; }
        }
        public Party SelectParty
        {
            get { return selectParty; }
        }
        public bool LoadGroupSuccess
        {
            get { return loadGroupSuccess; }
            set { loadGroupSuccess = value; }
        }
        public bool LoadPartySuccess
        {
            get { return loadPartySuccess; }
            set { loadPartySuccess = value; }
        }
        public bool PartyAutoInvite
        {
            get { return partyAutoInvite; }
        }
        public bool PartyExpType
        {
            get { return partyExpType; }
        }

        private bool loadGroupSuccess = false;
        private bool loadPartySuccess = false;
        private List<GroupData> groupTree = new List<GroupData>();
        private Party selectParty = new Party();
        private bool partyAutoInvite = false;
        private bool partyExpType = false;

        /// <summary>
        /// Both load flags are cleared first, so neither reads as loaded while the list is rebuilt.
        /// The entry count comes from the caller, not from the reader.
        /// </summary>
        public void ReadGroupList(ushort count, Swift.Infra.Network.Packet.Reader reader)
        {
            GroupTree.Clear();
            loadGroupSuccess = false;
            loadPartySuccess = false;
            for (ushort i = 0, e = count; i < e; i++)
            {
                GroupData data = new GroupData(reader);
                GroupTree.Add(data);
            }
            /// 캐릭터 레벨 높은순서로 정렬
            GroupTree.Sort(
            delegate(GroupData A, GroupData B)
            {
                // First pass orders by level, highest first: level 50 sorts before level 30.
                if (A.level > B.level) { return -1; }
                else if (A.level < B.level) { return 1; }
                return 0;
            });
            // Second pass moves star-force groups ahead of the rest; two entries with the same
            // flag compare equal here.
            GroupTree.Sort(
            delegate(GroupData A, GroupData B)
            {
                if (A.StarForceCheck && !B.StarForceCheck) { return -1; }
                else if (!A.StarForceCheck && B.StarForceCheck) { return 1; }
                else if (A.StarForceCheck && B.StarForceCheck) { return 0; }
                return 0;
            });
            // The flag is set only after both sorts, then the road map view is refreshed to show
            // the new list.
            loadGroupSuccess = true;
            NGameProcess.NField.NFunction.RoadMap.PartyGroupRefresh();
        }

        /// <summary>
        /// Replaces selectParty with a fresh Party filled by its Serialize read, so members from an
        /// earlier selection do not pile up. The two settings are stored only after the read.
        /// </summary>
        public void ReadPartyList(Swift.Infra.Network.Packet.Reader reader, bool partyAutoInvite, bool partyExpType)
        {
            loadPartySuccess = false;
            selectParty = new Party();
            selectParty.Serialize(reader);
            loadPartySuccess = true;
            this.partyAutoInvite = partyAutoInvite;
            this.partyExpType = partyExpType;
        }
    }

    public class PartyListGroupView
    {
        public ushort worldIndex;
        public ulong charNo;
        public string charName;
        public int level;
        public int partyUserCount;
        public int partyUserMax;
        public BinaryFlyweight worldFlyweight;

        /// <summary>
        /// Same field layout as GroupData minus the trailing star-force flag, so the two readers
        /// cannot be swapped on one stream. The name is kept as sent, and a missing world only
        /// reports a failure.
        /// </summary>
        public PartyListGroupView(Swift.Infra.IO.AReader reader)
        {
            bool rc;

            ushort WorldIndex;
            rc = reader.Read(out WorldIndex);

            ulong CharNo;
            rc = reader.Read(out CharNo);

            string CharName;
            rc = reader.Read(out CharName);

            int Level;
            rc = reader.Read(out Level);

            int PartyUserCount;
            rc = reader.Read(out PartyUserCount);

            int PartyUserMax;
            rc = reader.Read(out PartyUserMax);

            Logic.NSystem.Static.Trace.Assert(rc, string.Empty);

            worldIndex = WorldIndex;
            charNo = CharNo;
            charName = CharName;
            level = Level;
            partyUserCount = PartyUserCount;
            partyUserMax = PartyUserMax;

            worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(WorldIndex);
            if (null == worldFlyweight) { Logic.NSystem.Static.Trace.Fail("Wrong World : " + WorldIndex); }
        }
    }
}
